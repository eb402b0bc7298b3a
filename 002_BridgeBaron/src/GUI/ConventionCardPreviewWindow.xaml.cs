using System.Windows;
using System.Windows.Controls;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Shows every slot of a convention card (its view model is the DataContext) and prints it.
    /// </summary>
    public partial class ConventionCardPreviewWindow : Window
    {
        public ConventionCardPreviewWindow()
        {
            InitializeComponent();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
                dialog.PrintVisual(CardView, Title);
        }
    }
}
