using System.Windows.Controls;
using BridgeBaron.Models;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// A hand written as on paper, one line per suit from spades down, ranks from the ace down.
    /// </summary>
    public partial class PaperStyleHand : UserControl
    {
        private const string Ranks = "23456789TJQKA";

        public PaperStyleHand()
        {
            InitializeComponent();
        }

        public void setHand(Hand hand)
        {
            TextBlock[] lines = { Clubs, Diamonds, Hearts, Spades };
            string[] symbols = { "\u2663", "\u2666", "\u2665", "\u2660" };
            for (int suit = 0; suit < 4; suit++)
            {
                string text = symbols[suit] + " ";
                for (int rank = 12; rank >= 0; rank--)
                    if (hand != null && hand.isInThisHand(suit, rank)) text += Ranks[rank];
                lines[suit].Text = text;
            }
        }
    }
}
