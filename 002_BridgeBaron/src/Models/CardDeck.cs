/*
 * Builds a single shared set of 52 playing-card objects on first access and hands out those same
 * instances for logic, lookup and display. The `Instance` getter fills a 4-by-13 array, indexed by
 * suit and rank, and two dictionaries keyed by each card's `Tag` and `cardName`, all from one
 * lock. All other methods read from these shared static tables, so the deck must be created
 * through `Instance` before any lookup. Because a card object is reused everywhere, the display
 * getters detach it from its current `Panel` and reset its highlight and action before returning
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Threading;
using BridgeBaron.GUI;
using BridgeBaron.Models;
using BridgeBaron.Controllers;
using System.Windows.Controls;

namespace BridgeBaron.Models
{
    public sealed class CardDeck {
        /// <summary>
        /// Rank values are powers of two matching the array column: column n holds 1 &lt;&lt; n, so
        /// TWO = 1 &lt;&lt; 0 sits at column 0 and ACE = 4096 = 1 &lt;&lt; 12 sits at column 12.
        /// </summary>
        public const int ACE = 4096;
        public const int KING = 2048;
        public const int QUEEN = 1024;
        public const int JACK = 512;
        public const int TEN = 256;
        public const int NINE = 128;
        public const int EIGHT = 64;
        public const int SEVEN = 32;
        public const int SIX = 16;
        public const int FIVE = 8;
        public const int FOUR = 4;
        public const int THREE = 2;
        public const int TWO = 1;
        
        public static readonly SolidColorBrush redBrush = new SolidColorBrush(Colors.Red);
        public static readonly SolidColorBrush blackBrush = new SolidColorBrush(Colors.Black);
        public static readonly SolidColorBrush whiteBrush = new SolidColorBrush(Colors.White);
        public static readonly SolidColorBrush greenBrush = new SolidColorBrush(Colors.Green);
        public static readonly SolidColorBrush lightYellowBrush = new SolidColorBrush(Colors.LightGreen);
        /// <summary>
        /// Marked volatile so a thread that sees a non-null value outside the lock also sees the
        /// fully filled tables written before it.
        /// </summary>
        private static volatile CardDeck instance;
        private static object syncRoot = new Object();
        /// <summary>
        /// First index is suit (0 clubs, 1 diamonds, 2 hearts, 3 spades as filled below); second
        /// index is rank from 0 for the two up to 12 for the ace.
        /// </summary>
        private static Card[,] allCards = new Card[4,13];
        private static Dictionary<int, Card> allCardsByTag = new Dictionary<int, Card>();
        private static Dictionary<string, Card> allCardsByName = new Dictionary<string, Card>();
        /// <summary>
        /// Private so the only instance comes from `Instance`, after the card tables have been
        /// filled.
        /// </summary>
        private CardDeck() { }

        public static CardDeck Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        // The second check matters: without it, a thread that waited on the lock
                        // would refill the tables and `Dictionary.Add` would throw
                        // ArgumentException on the duplicate keys.
                        if (instance != null)
                            return instance;
                        allCards[0, 12] = new Card(CardDeck.ACE, 0, "ca", "A♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 11] = new Card(CardDeck.KING, 0, "ck", "K♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 10] = new Card(CardDeck.QUEEN, 0, "cq", "Q♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 9] = new Card(CardDeck.JACK, 0, "cj", "J♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 8] = new Card(CardDeck.TEN,   0,"ct", "10♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 7] = new Card(CardDeck.NINE,  0,"c9", "9♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 6] = new Card(CardDeck.EIGHT, 0,"c8", "8♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 5] = new Card(CardDeck.SEVEN, 0,"c7", "7♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 4] = new Card(CardDeck.SIX,   0,"c6", "6♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 3] = new Card(CardDeck.FIVE,  0,"c5", "5♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 2] = new Card(CardDeck.FOUR,  0,"c4", "4♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 1] = new Card(CardDeck.THREE, 0,"c3", "3♣", CardDeck.blackBrush, "\u2663");
                        allCards[0, 0] = new Card(CardDeck.TWO,   0,"c2", "2♣", CardDeck.blackBrush, "\u2663");
                        
                        allCards[1, 12] = new Card(CardDeck.ACE, 1, "da", "A♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 11] = new Card(CardDeck.KING,1, "dk", "K♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 10] = new Card(CardDeck.QUEEN,1,"dq", "Q♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 9]  = new Card(CardDeck.JACK,1, "dj", "J♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 8]  = new Card(CardDeck.TEN,1,  "dt", "10♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 7]  = new Card(CardDeck.NINE,1, "d9", "9♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 6]  = new Card(CardDeck.EIGHT, 1,"d8", "8♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 5]  = new Card(CardDeck.SEVEN, 1,"d7", "7♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 4]  = new Card(CardDeck.SIX,   1,"d6", "6♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 3]  = new Card(CardDeck.FIVE,  1,"d5", "5♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 2]  = new Card(CardDeck.FOUR,  1,"d4", "4♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 1]  = new Card(CardDeck.THREE, 1,"d3", "3♦", CardDeck.redBrush, "\u2662");
                        allCards[1, 0]  = new Card(CardDeck.TWO,   1,"d2", "2♦", CardDeck.redBrush, "\u2662");

                        allCards[2, 12] = new Card(CardDeck.ACE, 2, "ha", "A♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 11] = new Card(CardDeck.KING,2, "hk", "K♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 10] = new Card(CardDeck.QUEEN,2,"hq", "Q♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 9]  = new Card(CardDeck.JACK,2, "hj", "J♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 8]  = new Card(CardDeck.TEN,2,  "ht", "10♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 7]  = new Card(CardDeck.NINE,2, "h9", "9♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 6]  = new Card(CardDeck.EIGHT, 2,"h8", "8♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 5]  = new Card(CardDeck.SEVEN, 2,"h7", "7♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 4]  = new Card(CardDeck.SIX,   2,"h6", "6♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 3]  = new Card(CardDeck.FIVE,  2,"h5", "5♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 2]  = new Card(CardDeck.FOUR,  2,"h4", "4♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 1]  = new Card(CardDeck.THREE, 2,"h3", "3♥", CardDeck.redBrush, "\u2661");
                        allCards[2, 0]  = new Card(CardDeck.TWO,   2,"h2", "2♥", CardDeck.redBrush, "\u2661");

                        allCards[3, 12] = new Card(CardDeck.ACE, 3, "sa", "A♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 11] = new Card(CardDeck.KING,3, "sk", "K♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 10] = new Card(CardDeck.QUEEN,3,"sq", "Q♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 9]  = new Card(CardDeck.JACK,3, "sj", "J♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 8]  = new Card(CardDeck.TEN,3,  "st", "10♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 7]  = new Card(CardDeck.NINE,3, "s9", "9♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 6]  = new Card(CardDeck.EIGHT, 3,"s8", "8♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 5]  = new Card(CardDeck.SEVEN, 3,"s7", "7♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 4]  = new Card(CardDeck.SIX,   3,"s6", "6♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 3]  = new Card(CardDeck.FIVE,  3,"s5", "5♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 2]  = new Card(CardDeck.FOUR,  3,"s4", "4♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 1]  = new Card(CardDeck.THREE, 3,"s3", "3♠", CardDeck.blackBrush, "\u2660");
                        allCards[3, 0]  = new Card(CardDeck.TWO,   3,"s2", "2♠", CardDeck.blackBrush, "\u2660");

                        // Indexes all 52 cards by tag and by name; each card's `Tag` and
                        // `cardName` must be distinct, or `Add` throws.
                        for (int i = 0; i < 4; i++)
                            for (int j = 0; j < 13; j++)
                            {
                                allCardsByTag.Add((int)allCards[i, j].Tag, allCards[i, j]);
                                allCardsByName.Add(allCards[i, j].cardName, allCards[i, j]);
                            }
                        // Assigned only after every table is complete, so the unlocked null check
                        // never lets a caller through to half-filled tables.
                        instance = new CardDeck();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the shared card at [Suit, Rank], for example getCard(3, 12) gives the ace of
        /// spades; indices outside 0..3 or 0..12 throw IndexOutOfRangeException.
        /// </summary>
        public Card getCard(int Suit, int Rank) {
            Card card = allCards[Suit, Rank];
            if (card == null)
                return null;
            else return card;
        }

        /// <summary>
        /// Prepares a card for placing in a new panel: it clears its action and highlight and
        /// detaches it from any current parent.
        /// </summary>
        public Card getCardtoDisplay(int Suit, int Rank) {
            Card card = allCards[Suit, Rank];
            if (card == null)
                return null;
            else
            {
                card.ActionDelegate = null;
                card.IsHighLighted = false;
                if (card.Parent == null)
                    return card;
                // A WPF element can have only one parent, so the card must leave its old panel
                // before another panel can add it; a parent that is not a `Panel` makes this cast
                // throw InvalidCastException.
                Panel panel = (Panel)card.Parent;
                panel.Children.Remove(card);
                return card;
            }
        }

        /// <summary>
        /// Same preparation as the suit/rank overload, but the card is found by tag; an unknown tag
        /// throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public Card getCardtoDisplay(int tag) {
            Card card = allCardsByTag[tag];
            if (card == null)
            {
                return null;
            }
            else
            {
                card.IsHighLighted=false;
                card.ActionDelegate = null;
                card.IsHighLighted = false;

                if (card.Parent == null)
                    return card;
                Panel panel = (Panel)card.Parent;
                panel.Children.Remove(card);
                return card;
            }
        }

        /// <summary>
        /// Looks a card up by its short name such as "sa" or "d7"; an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        public Card getCardByName(string name) {
            Card card = allCardsByName[name];
            return card;
        }

        /// <summary>
        /// Returns the shared card for a tag without changing its state or parent; an unknown tag
        /// throws KeyNotFoundException.
        /// </summary>
        public Card getCardByTag(int tag) {
            Card card = allCardsByTag[tag];
            return card;
        }

        /// <summary>
        /// Returns the display title such as "10♥" rather than the short name.
        /// </summary>
        public string getCardNameByTag(int tag) {
            Card card = allCardsByTag[tag];
            if (card == null)
                return "na";
            return card.cardTitle;
        }

        /// <summary>
        /// Sets the highlight on a card that is currently placed in a parent and, when hint
        /// announcements are enabled in settings, plays a spoken hint for it.
        /// </summary>
        public void highLightCard(int tag, bool highlight) {
            Card card = allCardsByTag[tag];
            // A card with no parent is not on screen, so it is left unchanged and no hint is
            // spoken.
            if (card.Parent == null)
			    return;
            card.IsHighLighted = highlight;
            if ( SettingsSingletonModel.Instance.AnnounceHints){
                    try{
                        // Dispatcher.Invoke with Send priority runs the playback on the card's UI
                        // thread and waits for it to finish; the empty catch lets a failed
                        // playback pass without breaking the highlight.
                        card.Dispatcher.Invoke((Action) (() =>
                            {
                                // Plays two items in order: a phrase chosen by
                                // `Calls.Instance.speakPreHint` from a random pick, followed by
                                // the card's own `Voice`.
                                WMPlayer.playFile(new String[] { Calls.Instance.speakPreHint((int)GameData.LongRandom(0, 2, new Random())), card.Voice});
                            })
                            , DispatcherPriority.Send);
                    }catch (Exception){}
            }
		}
        
        /// <summary>
        /// Clears the highlight on all 52 cards through the name table, whether or not each card is
        /// on screen.
        /// </summary>
        public void removeHighligth(){
            foreach( Card card in allCardsByName.Values){
                card.IsHighLighted = false;
            }
        }

        /// <summary>
        /// Refreshes every card's face image; the count check skips the work before `Instance` has
        /// filled the array, whose slots are still null until then.
        /// </summary>
        public static void UpdateCardFaces(){
            if (allCardsByTag.Count == 0)
                return;
            // The loops cover all 13 ranks times 4 suits, giving 52 cards; the array is indexed
            // [suit, rank], so j is the suit and i is the rank.
            for (int i = 0; i < 13; i++)
                for (int j = 0; j < 4; j++){
                    allCards[j, i].updateFace();
                }
        }

        /// <summary>
        /// Refreshes every card's back image; like `UpdateCardFaces`, it does nothing until the
        /// deck has been built.
        /// </summary>
        public static void UpdateCardBacks()
        {
            if (allCardsByTag.Count == 0)
                return;
            for (int i = 0; i < 13; i++)
                for (int j = 0; j < 4; j++)
                {
                    allCards[j, i].updateBack();
                }
        }
    }
}
