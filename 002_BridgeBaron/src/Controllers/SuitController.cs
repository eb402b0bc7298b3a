using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using BridgeBaron.Models;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;

namespace BridgeBaron.Controllers
{
    public class SuitController : BaseModel, INotifyPropertyChanged
    {

        /// <summary>
        /// Suit View
        /// </summary>
        private StackPanel normalView = null;

        /// <summary>
        /// The suit.
        /// </summary>
        int suit = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeBaron.Controllers.SuitController"/> class.
        /// </summary>
        /// <param name="bt">Mydealdeck libray window.</param>
        /// <param name="suit">The suit for the deck you want to generate.</param>
        public SuitController(MyDealLibraryWindow bt, int suit)
        {
            this.suit = suit;
            // Suits 0 to 3 map to clubs, diamonds, hearts and spades. Any other value leaves
            // normalView null, and reloadSuit then throws at the first card it finds.
            switch (this.suit)
            {
                case 3: normalView = bt.CardDeckControl.SpadesHolder; break;
                case 2: normalView = bt.CardDeckControl.HeartsHolder; break;
                case 1: normalView = bt.CardDeckControl.DiamondsHolder; break;
                case 0: normalView = bt.CardDeckControl.ClubsHolder; break;
                default:
                    break;
            }
                
           reloadSuit();
        }

        /// <summary>
        /// Reloads the suit.
        /// </summary>
        public void reloadSuit()
        {
            // Indexes run from 12 down to 0, so cards are appended in descending index order. Null
            // cards are skipped.
            if (this.normalView != null)
            {
                this.normalView.Children.Clear();
            }
            for (int i = 12; i >= 0; i--)
            {
                Card card = CardDeck.Instance.getCardtoDisplay(this.suit, i);
                if (card == null) {
                            continue;
                        }
                card.IsFaceUp = true;
                card.ActionDelegate = this;
                // The panel is cleared first, so a second call replaces the cards already there.
                this.normalView.Children.Add(card);
            }
        }

        /// <summary>
        /// Makes the play.
        /// </summary>
        /// <param name="card">Card.</param>
        public void MakePlay(Card card)
        {
            MyDealManager.Instance.addCard(card.suit, card.rank);
        }
    }
}
