/*
 * Builds the card deck control from its XAML layout through InitializeComponent when the control
 * is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for CardDeckControl.xaml
    /// </summary>
    public partial class CardDeckControl
    {
        public CardDeckControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
