using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// A read-only rich text whose document can be bound or set to null, which a RichTextBox
    /// refuses: null shows an empty document.
    /// </summary>
    public partial class BindingRichText : UserControl
    {
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document",
            typeof(FlowDocument), typeof(BindingRichText), new FrameworkPropertyMetadata(null, OnDocumentChanged));

        public BindingRichText()
        {
            InitializeComponent();
        }

        public FlowDocument Document
        {
            get { return (FlowDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        private static void OnDocumentChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ((BindingRichText)source).RichText.Document = (FlowDocument)e.NewValue ?? new FlowDocument();
        }
    }
}
