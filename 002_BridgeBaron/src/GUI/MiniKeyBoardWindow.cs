/*
 * Defines a small WPF window with no logic beyond loading its markup in the constructor and
 * closing itself from the done click handler.
 */
namespace BridgeBaron.GUI
{
    using System.Windows;

    using BridgeBaron.Classes.Common;
    using BridgeBaron.Types;
    using System.Windows.Interop;

    public partial class MiniKeyBoardWindow : Window
    {
        public MiniKeyBoardWindow()
        {
            this.InitializeComponent();
        }

        private void done_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
