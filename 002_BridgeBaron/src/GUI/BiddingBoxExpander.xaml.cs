using System.Windows;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// The hint panel that opens beside the bidding box: the hinted call, its convention and its
    /// explanation.
    /// </summary>
    public partial class BiddingBoxExpander : Window
    {
        public BiddingBoxExpander()
        {
            InitializeComponent();
        }
    }
}
