using System.Windows.Controls;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// A framed box with a convention name and its explanation: one per seat on the auction
    /// interpretation tab, and the hint beside the bidding box.
    /// </summary>
    public partial class InterpretBox : UserControl
    {
        public InterpretBox()
        {
            InitializeComponent();
        }

        public string Header
        {
            get { return (string)HintGroupBox.Header; }
            set { HintGroupBox.Header = value; }
        }

        public string Convention
        {
            get { return ConventionText.Text; }
            set { ConventionText.Text = value; }
        }

        public string Explanation
        {
            get { return ExplanationText.Text; }
            set { ExplanationText.Text = value; }
        }
    }
}
