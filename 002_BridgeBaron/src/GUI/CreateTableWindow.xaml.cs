/*
 * A modal dialog for creating a table, which keeps its own position, size and state across runs in
 * the application settings. The bounds are restored when the window initializes and written back
 * and saved when it closes. OK and Cancel only set DialogResult. Model exposes the DataContext as
 * a CreateTableViewModel, or null when the DataContext is unset or of another type.
 */
using System.ComponentModel;
using System;
using System.Windows;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for CreateTableWindow.xaml
    /// </summary>
    public partial class CreateTableWindow
    {
        public CreateTableWindow()
        {
            InitializeComponent();
        }

        public CreateTableViewModel Model
        {
            get
            {
                return DataContext as CreateTableViewModel;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void CreateTableWindow_OnInitialized(object sender, EventArgs e)
        {
            // Width, Left, Top and Height are restored before WindowState, so a maximized window
            // keeps the stored normal bounds for when it is restored.
            Width = Properties.Settings1.Default.CreateTableWindowWidth;
            Left = Properties.Settings1.Default.CreateTableWindowLeft;
            Top = Properties.Settings1.Default.CreateTableWindowTop;
            Height = Properties.Settings1.Default.CreateTableWindowHeight;
            WindowState = Properties.Settings1.Default.CreateTableWindowState;
            NorthSouthConvCombo.SelectedItem = NorthSouthConvCombo;
        }

        private void CreateTableWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // A minimized window's bounds are not its normal bounds, so nothing is saved and the
            // values stored earlier stay in place.
            if (WindowState == WindowState.Minimized)
                return;
            Properties.Settings1.Default.CreateTableWindowWidth = Width;
            Properties.Settings1.Default.CreateTableWindowLeft = Left;
            Properties.Settings1.Default.CreateTableWindowTop = Top;
            Properties.Settings1.Default.CreateTableWindowHeight = Height;
            Properties.Settings1.Default.CreateTableWindowState = WindowState;
            Properties.Settings1.Default.Save();
        }
    }
}
