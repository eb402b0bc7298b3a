/*
 * Code-behind for a WPF user control that declares selection-changed handlers for three bid combo
 * boxes and a last-trick combo box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for NewDealInfo.xaml
    /// </summary>
    public partial class NewDealInfo : UserControl
    {
        public NewDealInfo()
        {
            // Must run before anything touches the control's elements, because it builds the XAML
            // content and attaches any handlers named in markup.
            InitializeComponent();
        }

        private void ComboBox_BidOne_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void ComboBox_BidTwo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void ComboBox_BidThree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void ComboBox_LastTrick_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
