/*
 * Preview window that fills a flow document from the SignalingVersionViewModel set as its
 * DataContext and can print it at 19 by 26 cm. Callers must set DataContext before the window
 * loads, because Loaded builds the document once and a window without that view model stays empty.
 * The name given to the constructor is kept in SignalingVersionName.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BridgeBaron.Types;
using BridgeBaron.ViewModels;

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
            // Set before InitializeComponent so the property already holds the name while the XAML
            // content is built.
            this.SignalingVersionName = signalingVersionName;
            this.InitializeComponent();
            this.Loaded += this.SignalingVersionPreviewWindow_Loaded;
        }

        public string SignalingVersionName { get; set; }

        private void SignalingVersionPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double PageWidth = this.MainDoc.PageWidth;
            double PageHeight = this.MainDoc.PageHeight;

            // LengthConverter turns "26cm" into device-independent units of 1/96 inch, about
            // 982.7, and "19cm" into about 718.1; the saved size is then put back, so the
            // on-screen page keeps its own size.
            this.MainDoc.PageHeight = (double)new LengthConverter().ConvertFrom("26cm");
            this.MainDoc.PageWidth = (double)new LengthConverter().ConvertFrom("19cm");

            this.MainDoc.PageWidth = PageWidth;
            this.MainDoc.PageHeight = PageHeight;
            this.ShowSignals();
        }

        /// <summary>
        /// Adds each group's name, then one line per row of the agreements in the DataContext
        /// with the value chosen in it.
        /// </summary>
        private void ShowSignals()
        {
            SignalingVersionViewModel model = this.DataContext as SignalingVersionViewModel;
            if (model == null)
                return;
            string groupName = null;
            foreach (SignalViewModel signal in model.Signals)
            {
                // A heading is added whenever the group name differs from the previous signal's,
                // so a group appearing in two separate runs gets two headings; the first signal
                // gets one unless its group name is null.
                if (signal.GroupName != groupName)
                {
                    groupName = signal.GroupName;
                    this.MainDoc.Blocks.Add(new Paragraph(new Bold(new Run(SignalStrings.GetString(groupName)))));
                }
                this.MainDoc.Blocks.Add(new Paragraph(new Run(RowText(signal))));
            }
        }

        /// <summary>
        /// An on/off row gives its text and yes or no; a holding gives its cards and the ones that
        /// may be led; any other row gives its text and its choice.
        /// </summary>
        private static string RowText(SignalViewModel signal)
        {
            // Texts of the selected items joined by spaces, empty when none is selected.
            string chosen = string.Join(" ", signal.SignalItems.Where(it => it.IsSelected).Select(it => it.Text));
            // IsBool is tested first, so a row that is also multi-value still prints as yes or no.
            if (signal.IsBool)
                return signal.Text + ": " + BBStrings.GetString(signal.BoolValue ? "YES" : "NO");
            if (signal.IsMultiValue)
                return string.Join(" ", signal.SignalItems.Select(it => it.Text)) + (signal.HasPlus ? "+" : "") + ": " + chosen;
            return signal.Text + ": " + chosen;
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            double PageWidth = this.MainDoc.PageWidth;
            double PageHeight = this.MainDoc.PageHeight;

            // The page is set to print size before the paginator is taken, so printed pages are 19
            // by 26 cm.
            this.MainDoc.PageHeight = (double)new LengthConverter().ConvertFrom("26cm");
            this.MainDoc.PageWidth = (double)new LengthConverter().ConvertFrom("19cm");

            // The button is hidden while the dialog and printing run and shown again at the end.
            this.PrintButton.Visibility = Visibility.Hidden;

            bool? result = dialog.ShowDialog();
            // ShowDialog returns false or null when cancelled; only true prints.
            if (result.HasValue && result.Value)
                dialog.PrintDocument(((IDocumentPaginatorSource)this.MainDoc).DocumentPaginator, "Print button");

            // The screen size is restored whether or not anything was printed.
            this.MainDoc.PageWidth = PageWidth;
            this.MainDoc.PageHeight = PageHeight;
            this.PrintButton.Visibility = Visibility.Visible;
        }
    }
}
