/*
 * Shows generated deals in a grid, opens one on a row double-click and saves the listed deal
 * numbers to a file. The grid is bound one-way to the shared game data's GeneratedDeals only when
 * that data exists at construction and convention practice or deal generator mode is on; the
 * binding is not revisited later. Double-clicking writes the row's deal number into the shared
 * game data and then calls startGame.
 */
namespace BridgeBaron.GUI
{
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using BridgeBaronEngine;

    /// <summary>
    /// Interaction logic for DealGeneratorResult.xaml
    /// </summary>
    public partial class DealGeneratorResult : UserControl
    {
        public DealGeneratorResult()
        {
            InitializeComponent();
            // With no game data at construction, the grid is left unbound.
            if (Models.GameManager.gameData == null)
            {
                return;
            }

            if (Models.GameManager.gameData.ConventionPracticeMode || Models.GameManager.gameData.DealGeneratorMode)
            {
                Binding binding = new Binding
                {
                    Source = Models.GameManager.gameData,
                    Path = new PropertyPath("GeneratedDeals"),
                    Mode = BindingMode.OneWay
                };
                BindingOperations.SetBinding(Results, DataGrid.ItemsSourceProperty, binding);
            }
        }

        private void Results_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
        }

        private void resultDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // In demo mode only rows at index 0 and 1 can be opened.
            if (Models.SettingsSingletonModel.Instance.DemoMode && Results.SelectedIndex > 1)
            {
                return;
            }

            if (((DataGridRow)sender).Item == null)
            {
                return;
            }

            // The deal number is stored before startGame is called; the cast assumes every row
            // item is a DGResult.
            Models.GameManager.gameData.dealnumber = ((DGResult)((DataGridRow)sender).Item).DealNumber;
            Models.GameManager.Instance.startGame(false);
        }

        private void Results_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void Button_SaveList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog
            {
                Filter = "Generated Deal (*.dgf)|*.dgf"
            };

            System.Nullable<bool> result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true goes on to write.
            if (result == true)
            {
                StringBuilder sb = new StringBuilder();

                // Items follows the grid's current view, so the file gets one deal number per line
                // in displayed order; an empty grid writes an empty file, and an existing file is
                // overwritten.
                foreach (DGResult result1 in Results.Items)
                {
                    _ = sb.AppendLine(result1.DealNumber.ToString());
                }

                System.IO.File.WriteAllText(dlg.FileName, sb.ToString());
            }
        }

        /// <summary>
        /// This touch overload does nothing.
        /// </summary>
        private void Button_SaveList_Click(object sender, TouchEventArgs e)
        {
        }
    }
}
