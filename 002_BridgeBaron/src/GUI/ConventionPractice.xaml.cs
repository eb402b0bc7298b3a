/*
 * Code-behind for the convention practice screen. When game data exists and practice mode is on,
 * the constructor binds the available and selected convention grids one-way to
 * GameManager.Instance lists and fills the deal seed box with a random number. Double-clicking a
 * row asks GameManager to move that convention between lists by its idg, and the grids follow
 * through the bindings. Keystroke and paste handlers beep and reject any edit that would leave an
 * invalid deal count or deal seed. The button starts deal generation, and info icons open a modal
 * description.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BridgeBaron.Models;
using BridgeBaron.Properties;
using BridgeBaron.Types;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for ConventionPractice.xaml
    /// </summary>
    public partial class ConventionPractice
    {
        /// <summary>
        /// Read-only heading text, taken from the public field below, which is filled from
        /// BBStrings when the control is constructed.
        /// </summary>
        public string ShowControlStr
        {
            get { return _showcontrolstr; }
        }

        public string _showcontrolstr = BBStrings.GetString("ConventionsPracice");
        public ConventionPractice()
        {
            InitializeComponent();
            // Without game data the grids stay unbound and the seed box stays empty.
            if (GameManager.gameData == null) return;

            if (GameManager.gameData.ConventionPracticeMode)
            {
                var b = new Binding("AvailableConventionsList") {Source = GameManager.Instance, Mode = BindingMode.OneWay};
                BindingOperations.SetBinding(DataGrid_AvailableConventions, ItemsControl.ItemsSourceProperty, b);

                var c = new Binding("SelectedConventionsList") { Source = GameManager.Instance, Mode = BindingMode.OneWay };
                BindingOperations.SetBinding(DataGrid_SelectedConvetions, ItemsControl.ItemsSourceProperty, c);

                // A new seed is drawn on each construction, from GameData.LongRandom with 1 and
                // MaxShortDealNumber as bounds.
                DealSeed.Text = GameData.LongRandom(1, Settings.Default.MaxShortDealNumber, new Random()).ToString();

            }
        }

        private void NumberOFDeals_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The text to validate is built by removing the selected text and appending the typed
            // characters. With text "25", "5" selected and "3" typed, "23" is checked. With no
            // selection, spaces are removed instead.
            var SelectedText = " ";
            if (((TextBox) sender).SelectedText != null && ((TextBox) sender).SelectedText.Length != 0) SelectedText = ((TextBox)sender).SelectedText;
            if (IsValidNumberOfDeals(((TextBox)sender).Text.Replace(SelectedText, "") + e.Text)) return;
            Console.Beep();
            e.Handled = true;
        }
        private void NumberOFDeals_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                // Pasted text is checked as appended to the whole current text, whatever the caret
                // position or selection.
                if (IsValidNumberOfDeals(((TextBox)sender).Text + text)) return;
            }
            Console.Beep();
            e.CancelCommand();
        }

        /// <summary>
        /// Accepts only integers from 1 to MaxNumberOfGeneratedDeals. Empty, non-numeric or
        /// Int64-overflowing text makes Convert.ToInt64 throw, which is caught and gives false. "0"
        /// also fails.
        /// </summary>
        private bool IsValidNumberOfDeals(string text)
        {

            try
            {
                if (System.Convert.ToInt64(text) > 0 && System.Convert.ToInt64(text) <= Settings.Default.MaxNumberOfGeneratedDeals) return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        #region Deal number
        private void DealSeed_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var SelectedText = " ";
            if (((TextBox)sender).SelectedText != null && ((TextBox)sender).SelectedText.Length != 0) SelectedText = ((TextBox)sender).SelectedText;
            // Uses the same resulting-text rule as the deal count box, but validates with
            // GameData.IsValidShortDeal.
            if (GameData.IsValidShortDeal(((TextBox)sender).Text.Replace(SelectedText, "") + e.Text)) return;
            Console.Beep();
            e.Handled = true;
        }
        private void DealSeed_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (GameData.IsValidShortDeal(((TextBox)sender).Text + text)) return;
            }
            Console.Beep();
            e.CancelCommand();
        }
        #endregion
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // At least one convention must be selected, otherwise the click does nothing.
            if (DataGrid_SelectedConvetions.Items.Count == 0 ) return;
            GameManager.Instance.StartGeneratingDeals();
        }

        private void availableDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Rows with no item are ignored. Any other row's item is cast to ConventionToPractice.
            if (((DataGridRow)sender).Item == null) return;
            GameManager.Instance.CPTurnONConvention(((ConventionToPractice)((DataGridRow)sender).Item).idg);
        }
        private void selectedDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((DataGridRow)sender).Item == null) return;
            GameManager.Instance.CPTurnOFFConvention(((ConventionToPractice) ((DataGridRow) sender).Item).idg);
        }

        private void Image_MouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var im = sender as System.Windows.Controls.Image;
            if (im.BindingGroup.Items.Count > 0)
            {
                // The dialog shows the info of the clicked row's item and blocks until it is
                // closed.
                var popper =
                    new MessagePopper(Enum.ecMessageTags.NO_TAG, "",
                                      ((ConventionToPractice) im.DataContext).GetInfo(), "Close");

                popper.ShowDialog();
            }
        }


        private void Image_MouseDown_2(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Works like the handler above, for the info icon in the other grid.
            var im = sender as System.Windows.Controls.Image;
            if (im.BindingGroup.Items.Count > 0)
            {
                var popper =
                    new MessagePopper(Enum.ecMessageTags.NO_TAG, "",
                                      ((ConventionToPractice)im.DataContext).GetInfo(), "Close");

                popper.ShowDialog();
            }
        }
    }
}
