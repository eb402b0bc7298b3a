using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BridgeBaron.GUI
{
    public partial class SignalingVersionPreviewWindow : Window
    {
        public SignalingVersionPreviewWindow()
        {
            this.InitializeComponent();
            this.Loaded += this.SignalingVersionPreviewWindow_Loaded;
        }

        public SignalingVersionPreviewWindow(string signalingVersionName)
        {
            // Set before InitializeComponent. The property raises no change notification, so it
            // has to hold its value before anything reads it.
            this.SignalingVersionName = signalingVersionName;
            this.InitializeComponent();
            this.Loaded += this.SignalingVersionPreviewWindow_Loaded;
        }

        public string SignalingVersionName { get; set; }

        private void SignalingVersionPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double PageWidth = this.MainDoc.PageWidth;
            double PageHeight = this.MainDoc.PageHeight;

            this.MainDoc.PageHeight = (double)new LengthConverter().ConvertFrom("26cm");
            this.MainDoc.PageWidth = (double)new LengthConverter().ConvertFrom("19cm");

            this.MainDoc.PageWidth = PageWidth;
            this.MainDoc.PageHeight = PageHeight;
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            double PageWidth = this.MainDoc.PageWidth;
            double PageHeight = this.MainDoc.PageHeight;

            // The printed page is 19 cm wide by 26 cm high. LengthConverter returns
            // device-independent units, so that is about 718 by 983 (cm / 2.54 × 96).
            this.MainDoc.PageHeight = (double)new LengthConverter().ConvertFrom("26cm");
            this.MainDoc.PageWidth = (double)new LengthConverter().ConvertFrom("19cm");

            this.PrintButton.Visibility = Visibility.Hidden;

            bool? result = dialog.ShowDialog();
            // Prints only when the dialog returns true. False or null prints nothing, and the
            // saved page size and button are restored in every case.
            if (result.HasValue && result.Value)
                dialog.PrintDocument(((IDocumentPaginatorSource)this.MainDoc).DocumentPaginator, "Print button");

            this.MainDoc.PageWidth = PageWidth;
            this.MainDoc.PageHeight = PageHeight;
            this.PrintButton.Visibility = Visibility.Visible;
        }
    }
}
