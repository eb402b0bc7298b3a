/*
 * Drives the cards of one seat on the bridge table view. The constructor binds the controller to
 * that seat's panels and trick grids, chosen by screen position. setHand, LoadHand and editHand
 * fill either the single normal panel or the four per-suit dummy panels with card visuals from
 * CardDeck. TimeToPlay and MakePlay pass a clicked or auto-chosen card to MyDealManager when there
 * is no game data or edit mode is on, and to GameManager otherwise. Cards played are kept in order
 * in cardsToTrick and placed into the current-trick and last-trick grids; goBackTo rebuilds both
 * grids from that list. The flags IsFaceUpHand, IsDummy, IsCurrentHand and visibleDummy, together
 * with GameManager.ShowAll, decide which cards face up.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.GUI;
using BridgeBaron.Models;
using System.Windows.Threading;
using System;
using System.Windows.Media.Animation;
using BridgeBaron.Controllers;

namespace BridgeBaron.Classes.Common
{
    /// <summary>
    /// Is a dependency object through its dependency properties, so Seat and IsDummy changes run
    /// static callbacks that relabel the seat or reload its cards.
    /// </summary>
    public class HandController : BaseModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the seat's cards in one run; numberOfCards counts only this panel.
        /// </summary>
        private StackPanel normalView;
        /// <summary>
        /// Is null only for position 2; TimeToPlay uses that null to take the non-dummy autoplay
        /// path.
        /// </summary>
        private Grid dummyView;
        /// <summary>
        /// Takes the values 0 to 3 in the constructor switch; position 2 is never laid out as dummy
        /// and stays face up.
        /// </summary>
        private int screenPosition;
        private HandTray handTray;
        private Grid cardToTrick;
        private Grid cardToLastTrick;
        private Grid trickCurrent;
        private Grid trickLast;
        public InterpretBox interpretBox;

        public event Action<MouseButtonEventArgs> MouseUp;
        /// <summary>
        /// Holds one panel per suit-order slot, filled by index i of the load loops; it stays empty
        /// for position 2, so loops over it do nothing there.
        /// </summary>
        private Collection<StackPanel> dummyViews = new Collection<StackPanel>(); 

        /// <summary>
        /// Holds the cards this seat has played, in play order; goBackTo keeps one entry per trick,
        /// plus one for the current trick.
        /// </summary>
        public Collection<Card> cardsToTrick = new Collection<Card>();
        public Collection<CardArchive> cardsToTrickArchive = new Collection<CardArchive>(); 
        /// <summary>
        /// Latches once a loaded suit has more than seven cards; while it is set, IsDummy reads
        /// false and the per-suit dummy layout is not used.
        /// </summary>
        private bool donotshowdummy = false;
        private Hand hand = null;
        /// <summary>
        /// Keeps the last value passed to the IsDummy setter, even when donotshowdummy masks it, so
        /// a masked dummy still shows its cards face up.
        /// </summary>
        private bool visibleDummy = false;
        private bool IsCurrentHand = false;
        private bool IsFaceUpHand = false;

        public HandController(BridgeTable bt, int screenposition)
        {
            try
            {
                screenPosition = screenposition;

                trickCurrent = bt.TrickCurrent;
                trickLast = bt.TrickTray.TrickLast;

                switch (screenPosition)
                {
                    case 0: normalView = bt.TopHandNormal;
                        dummyView = bt.TopHandDummy;
                        dummyViews.Add(bt.TopHandDummy1);
                        dummyViews.Add(bt.TopHandDummy2);
                        dummyViews.Add(bt.TopHandDummy3);
                        dummyViews.Add(bt.TopHandDummy4);

                        handTray = bt.TopTray;
                        cardToTrick = bt.TopTrickCard;
                        cardToLastTrick = bt.TrickTray.TopTrickCard;
                        break;
                    case 1: normalView = bt.RightHandNormal;
                        dummyView = bt.RightHandDummy;
                        dummyViews.Add(bt.RightHandDummy1);
                        dummyViews.Add(bt.RightHandDummy2);
                        dummyViews.Add(bt.RightHandDummy3);
                        dummyViews.Add(bt.RightHandDummy4);
                        handTray = bt.RightTray;
                        cardToTrick = bt.RightTrickCard;
                        cardToLastTrick = bt.TrickTray.RightTrickCard;
                        break;
                    // The bottom seat adds no dummy panels and is marked face up from the start.
                    case 2: normalView = bt.BottomHandNormal;
                        handTray = bt.BottomTray;
                        cardToTrick = bt.BottomTrickCard;
                        cardToLastTrick = bt.TrickTray.BottomTrickCard;
                        dummyView = null;
                        IsFaceUpHand = true;
                        break;
                    case 3: normalView = bt.LeftHandNormal;
                        dummyView = bt.LeftHandDummy;
                        dummyViews.Add(bt.LeftHandDummy1);
                        dummyViews.Add(bt.LeftHandDummy2);
                        dummyViews.Add(bt.LeftHandDummy3);
                        dummyViews.Add(bt.LeftHandDummy4);
                        handTray = bt.LeftTray;
                        cardToTrick = bt.LeftTrickCard;
                        cardToLastTrick = bt.TrickTray.LeftTrickCard;
                        break;
                }
                handTray.Position = screenPosition;
                // Subscribing here lets clicks on the tray reach MouseUp listeners of this
                // controller.
                handTray.MouseUp += handTray_MouseUp;
            }
            catch (Exception err)
            {
                MessageBox.Show("HandController: " + err.Message);
            }
        }

        /// <summary>
        /// Relays the tray click only when a listener is attached; with none, the event field is
        /// null and calling it would throw.
        /// </summary>
        void handTray_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (MouseUp != null)
            {
                MouseUp(e); 
            }
        }

        /// <summary>
        /// Starts at -1 until a seat is assigned; each change relabels interpretBox and the tray
        /// through OnSeatChangedProperty.
        /// </summary>
        public static DependencyProperty SeatProperty =
           DependencyProperty.Register("Seat", typeof(int), typeof(HandController), new FrameworkPropertyMetadata(-1, OnSeatChangedProperty));

        /// <summary>
        /// Changing this value reloads the hand through OnIsDummyChanged, so setting it also
        /// rebuilds the card panels.
        /// </summary>
        private static DependencyProperty IsDummyProperty =
            DependencyProperty.Register("IsDummy", typeof(bool), typeof(HandController), new FrameworkPropertyMetadata(false, OnIsDummyChanged));

        private static DependencyProperty IsHighLightedProperty =
            DependencyProperty.Register("IsHighLighted", typeof(bool), typeof(HandController), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Clears all per-deal state, including the archive and the interpretation texts;
        /// setFaceUpHand(false) still leaves position 2 face up.
        /// </summary>
        public void Reset()
        {
            setCurrentHand(false);
            setFaceUpHand(false);
            IsHighLighted = false;
            IsDummy = false;
            donotshowdummy = false;
            if (interpretBox != null) interpretBox.Convention = "";
            if (interpretBox != null) interpretBox.Explanation = "";
            normalView.IsHitTestVisible = false;
            cardsToTrick.Clear();
            cardsToTrickArchive.Clear();
        }

        /// <summary>
        /// Returns from play to bidding without touching highlight, the archive or interpretBox;
        /// setFaceUpHand refreshes card faces before IsCurrentHand is cleared.
        /// </summary>
        public void prepareBackToAuction()
        {
            IsDummy = false;
            setFaceUpHand(false);
            IsCurrentHand = false;
            normalView.IsHitTestVisible = false;
            cardsToTrick.Clear(); 
        }

        public Hand getHand()
        {
            return hand;
        }

        /// <summary>
        /// With original set, the cards are laid out without ActionDelegate, so they are not wired
        /// back to this controller.
        /// </summary>
        public void setHand(Hand hand,bool original)
        {
            this.hand = hand;
            RemoveAll();
            if(original) LoadOrginalHand();
            else LoadHand();
        }

        /// <summary>
        /// Always uses MyDealManager's suit order and shows every card face up, whatever the game
        /// mode.
        /// </summary>
        public void editHand(Hand hand, int[] suitorder)
        {
            try
            {
                this.hand = hand;
                RemoveAll();
                if (this.hand == null) return;
                
                // Sets the current-trick grid to z-order 100 so it draws over the hand panels.
                Panel.SetZIndex(trickCurrent, 100);
                for (int i = 0; i < 4; i++)
                {
                    int handcount = 0;  
                    // Adds ranks from index 12 down to 0, so within each suit slot the cards
                    // appear from the highest index to the lowest.
                    for (int j = 12; j >= 0; j--)
                    {
                        if (this.hand.isInThisHand(MyDealManager.Instance.suitorder[i], j))
                        {
                            Card c = CardDeck.Instance.getCardtoDisplay(MyDealManager.Instance.suitorder[i], j);
                            if (c == null) continue;
                            handcount++;
                            c.ActionDelegate = this;
                            c.IsFaceUp = true;
                            if(IsDummy && screenPosition!=2) dummyViews[i].Children.Add(c);
                            else normalView.Children.Add(c);
                        }
                    }
                    // After this latch, later reads of IsDummy return false, so the remaining suit
                    // slots are added to normalView.
                    if (handcount > 7 && !donotshowdummy)
                    {
                        donotshowdummy = true;
                    }
                }    
            }
            catch(Exception ex)
            {
                MessageBox.Show("EditHand: " + ex.Message);
            }
        }

        /// <summary>
        /// Counts only the normal panel, so it reads 0 while the cards sit in the per-suit dummy
        /// panels.
        /// </summary>
        public int numberOfCards
        {
            get
            {
                return normalView.Children.Count; 
            }
        }

        /// <summary>
        /// Turns this seat on for play; autoplay runs only when a led suit is given and the
        /// AutoplaySingletons setting is on.
        /// </summary>
        public void TimeToPlay(int suit)
        {
            try
            {
                IsHighLighted = true; 
                IsCurrentHand = true;
                ToggleHandVisibility();
                normalView.IsHitTestVisible = true;

                if (suit == -1 || !SettingsSingletonModel.Instance.AutoplaySingletons) return;

                // Taken when the normal panel has more than one card and the seat is not dummy, or
                // at position 2; it autoplays only a sole card of the led suit.
                if ((normalView.Children.Count > 1 && !IsDummy) || dummyView == null)
                {
                    int cnt = 0;
                    Card c=null;
                    foreach (Card cd in normalView.Children)
                    {
                        if (cd.suit == suit)
                        {
                            c = cd;
                            cnt++;
                        }
                        // Stops at the second card of the led suit, since the choice is then the
                        // player's; with none of the suit, nothing is played.
                        if (cnt > 1) return;
                    }
                    if (cnt == 1) MakePlay(c);
                    return; 
                }

                // Walks the suit panels in order and returns at the first one that does not hold
                // exactly one card. For example, with counts 1,1,3,2 a lead in the second panel
                // autoplays, while a lead in the fourth returns at the third.
                if(cardsToTrick.Count < 12)
                foreach (StackPanel d in dummyViews)
                {
                    if (d.Children.Count != 1) return;
                    foreach (Card cd in d.Children)
                    {
                        if (cd.suit == suit)
                        {
                            MakePlay(cd);
                            return;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("TimeToPlay: " + err.Message); 
            }
        }

        /// <summary>
        /// Turns the hand off first, so the seat is no longer current before the play is passed on.
        /// </summary>
        public void MakePlay(Card card)
        {
            try
            {
                IsCurrentHand = false;
                ToggleHandVisibility();
                normalView.IsHitTestVisible = false;

                // A card already recorded for a trick is not sent again, and the hand stays
                // switched off.
                if (cardsToTrick.Contains(card))
                {
                    return; 
                }

                if (GameManager.gameData == null || GameManager.gameData.NewEditMode)
                {
                    // In edit mode the seat stays current and clickable afterwards, so the editor
                    // can keep entering cards for it.
                    MyDealManager.Instance.makePlay(this, card.suit, card.rank);
                    normalView.IsHitTestVisible = true;
                    IsCurrentHand = true;
                    ToggleHandVisibility();
                }
                else
                {
                    // When GameManager refuses the play, the hand becomes clickable again and the
                    // highlights stay as they were.
                    if (!GameManager.Instance.makePlay(card.suit, card.rank))
                    {
                        normalView.IsHitTestVisible = true;
                        return; 
                    } 
                }

                foreach (Card c in normalView.Children)
                {
                    c.IsHighLighted = false;
                }

                foreach (StackPanel sp in dummyViews)
                {
                    foreach (Card c in sp.Children)
                    {
                        c.IsHighLighted = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MakePlay: " + ex.Message); 
            }
        }

        /// <summary>
        /// Ends this seat's turn without playing a card: it disables clicks, resets the dummy panel
        /// cursors and clears every card highlight.
        /// </summary>
        public void AutoMakePlay()
        {
            try
            {
                normalView.IsHitTestVisible = false;

                foreach(StackPanel d in dummyViews)
                {
                    StackPanel sp = d as StackPanel;
                    sp.Cursor = Cursors.Arrow; 
                }

                foreach (Card c in normalView.Children)
                {
                    c.IsHighLighted = false;
                }

                foreach (StackPanel sp in dummyViews)
                {
                    foreach (Card c in sp.Children)
                    {
                        c.IsHighLighted = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MakePlay: " + ex.Message); 
            }
        }

        public int Seat
        {
            get
            {
                return (int) GetValue(SeatProperty);
            }
            set
            {
                SetValue(SeatProperty, value);
            }
        }

        /// <summary>
        /// Does nothing until interpretBox is assigned; after that the box header gets the long
        /// player string and the tray label the short one.
        /// </summary>
        private static void OnSeatChangedProperty(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            HandController hc = source as HandController;
            if (hc.interpretBox == null) return;
            hc.interpretBox.Header = Player.playerStr((int)e.NewValue);
            hc.handTray.pLabel = Player.playerShortStr((int)e.NewValue);

        }

        /// <summary>
        /// Reads false whenever donotshowdummy is set. For example, once a seven-plus suit has set
        /// the latch, setting true stores false here, while visibleDummy keeps true so the cards
        /// still face up.
        /// </summary>
        public bool IsDummy
        {
            get
            {
                return ((bool)GetValue(IsDummyProperty) && !donotshowdummy);
            }
            set
            {
                visibleDummy = value; 
                SetValue(IsDummyProperty, value && !donotshowdummy);
            }
        }

        /// <summary>
        /// Runs only when the stored value changes; a change to false clears the latch, so a later
        /// true request can use the per-suit layout again.
        /// </summary>
        private static void OnIsDummyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            HandController hc = source as HandController;
            if (!((bool)e.NewValue)) hc.donotshowdummy = false;
            try
            {
                // Rebuilds the panels so the cards move between the normal and dummy layouts;
                // LoadHand may set the latch again.
                hc.RemoveAll();
                hc.LoadHand(); 
            }
            catch (Exception err)
            {
                MessageBox.Show(
                    "isDummy: " + err.Message);
            }
        }

        public bool IsHighLighted
        {
            get
            {
                return (bool)GetValue(IsHighLightedProperty);
            }
            set
            {
                SetValue(IsHighLightedProperty, value);
            }
        }

        public string sLabel
        {
            get
            {
                return handTray.sLabel;
            }
            set
            {
                handTray.sLabel = value;
            }
        }

        public bool IsHost
        {
            get
            {
                return handTray.IsHost;
            }
            set
            {
                handTray.IsHost = value;
            }
        }

        /// <summary>
        /// Changes only the flag; card faces update on the next ToggleHandVisibility or reload.
        /// </summary>
        public void setCurrentHand(bool value)
        {
            if(IsCurrentHand==value) return; 
            IsCurrentHand = value;
        }

        /// <summary>
        /// Position 2 always keeps IsFaceUpHand true; the faceup argument forces every card up for
        /// this refresh even when every flag is false.
        /// </summary>
        public void setFaceUpHand(bool value)
        {
            if (IsFaceUpHand == value) return;
            if(screenPosition != 2) IsFaceUpHand = value;
            else IsFaceUpHand=true; 
            ToggleHandVisibility(value);
        }

        /// <summary>
        /// Lays out the whole hand face up in the normal panel in GameManager's suit order, without
        /// dummy panels or click wiring.
        /// </summary>
        public void LoadOrginalHand()
        {
            try
            {
                if (hand == null) return;
                // Clearing the dummy flag first lets its reload run before the hand is emptied.
                IsDummy = false; 
                RemoveAll();
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 12; j >=0 ; j--)
                    {
                        if (hand.isInThisHand(GameManager.Instance.suitorder[i], j))
                        {
                            Card c = CardDeck.Instance.getCardtoDisplay(GameManager.Instance.suitorder[i], j);
                            if (c == null) continue; 
                            c.IsFaceUp = true;
                            normalView.Children.Add(c);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("LoadOriginal: " + ex.Message);
            }
        }

        private void LoadHand()
        {
            try
            {
                if (hand == null) return;

                Panel.SetZIndex(trickCurrent, 100);

                for (int i = 0; i < 4; i++)
                {
                    int handcount = 0; 
                    for (int j = 12; j >= 0; j--)
                    {
                        int si = i;
                        // Picks the suit order source by the same test MakePlay uses to choose
                        // between MyDealManager and GameManager.
                        if (GameManager.gameData == null || GameManager.gameData.NewEditMode) si = MyDealManager.Instance.suitorder[i];
                        else si = GameManager.Instance.suitorder[i];
                        if (hand.isInThisHand(si, j))
                        {
                            Card c = CardDeck.Instance.getCardtoDisplay(si, j);
                            if (c == null) continue;
                            handcount++; 
                            c.ActionDelegate = this;
                            // Without game data every card faces up; otherwise it faces up if any
                            // visibility flag or ShowAll is set.
                            if (GameManager.gameData == null) c.IsFaceUp = true;
                            else c.IsFaceUp = (IsFaceUpHand || IsDummy || IsCurrentHand || GameManager.Instance.ShowAll || visibleDummy);

                            if (IsDummy && screenPosition != 2) dummyViews[i].Children.Add(c);
                            else normalView.Children.Add(c);
                        }
                    }
                    // Once the latch is set, IsDummy reads false, so the remaining suit slots of
                    // this load go to normalView.
                    if (handcount > 7 && !donotshowdummy)
                    {
                        donotshowdummy = true;
                    }
                }

            }
            catch(Exception ex)
            {
                MessageBox.Show("LoadHand: " + ex.Message);
            }
        }

        public void ToggleHandVisibility()
        {
            ToggleHandVisibility(false); 
        }

        /// <summary>
        /// Recomputes the face of every card in all panels with the same rule as LoadHand, plus the
        /// faceup override.
        /// </summary>
        public void ToggleHandVisibility(bool faceup)
        {
            foreach (Card c in normalView.Children)
            {
                if(GameManager.gameData== null) c.IsFaceUp = true;
                else c.IsFaceUp = IsFaceUpHand || IsDummy || IsCurrentHand || GameManager.Instance.ShowAll || faceup || visibleDummy;
            }

            foreach (StackPanel sp in dummyViews)
            {
                foreach (Card c in sp.Children)
                {
                    if (GameManager.gameData == null) c.IsFaceUp = true;
                    else c.IsFaceUp = IsFaceUpHand || IsDummy || IsCurrentHand || GameManager.Instance.ShowAll || faceup || visibleDummy;
                }
            }
        }

        /// <summary>
        /// Moves this seat's card from the current-trick grid to the last-trick grid and highlights
        /// the seat only if it won the trick.
        /// </summary>
        public void closeTrick(int trickWinner)
        {
            if (cardToTrick.Children.Count > 0)
            {
                try
                {
                    IsHighLighted = (trickWinner == Seat); 
                    // Only the first child is moved; the loop below removes every child so the
                    // card can get a new parent.
                    Card cv = cardToTrick.Children[0] as Card;
                    cv.winnerCard = (this.Seat == trickWinner); 
                    // Sets the last-trick grid's z-order from the card's TrickPosition, so the
                    // cards overlap in the order they were placed.
                    Panel.SetZIndex(cardToLastTrick, cv.TrickPosition);
                    while (cardToTrick.Children.Count > 0)
                        cardToTrick.Children.RemoveAt(0);
                    cardToLastTrick.Children.Add(cv);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }      
        }

        /// <summary>
        /// Marks the most recent played card as winner and needs at least one recorded card.
        /// </summary>
        public void setTrickWinner()
        {
            cardsToTrick[cardsToTrick.Count - 1].winnerCard = true; 
        }

        public void showCardToTrick(int suit, int rank, int positionToTrick)
        {
            // Builds the lookup key as rank OR suit times 8192; for suit 2 and rank 5 that is
            // 16384 OR 5, which gives 16389.
            Card card = CardDeck.Instance.getCardtoDisplay(rank | (suit * 8192));
            if (card == null) return; 
            showCardToTrick(card, positionToTrick);
        }

        /// <summary>
        /// Records the card with its winner flag and puts it straight into the last-trick grid, so
        /// a finished trick is shown without passing through the current trick.
        /// </summary>
        public void ShowCardToTrick(Card card, int positionToTrick,bool trickWinner)
        {
            if (card == null) return;
            addCardToTrick(card, positionToTrick,trickWinner);
            cardToLastTrick.Children.Add(card); 
        }

        /// <summary>
        /// Records the card, shows it in the current trick, and, when AnnouncePlays is on, plays
        /// its voice file through a synchronous Send-priority dispatcher call.
        /// </summary>
        public void showCardToTrick(Card card, int positionToTrick)
        {
            if(card == null) return;
            addCardToTrick(card, positionToTrick);
            cardToTrick.Children.Add(card);

            if (SettingsSingletonModel.Instance.AnnouncePlays)
                try
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(delegate()
                   {
                       WMPlayer.playFile(card.Voice); 
                   }));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message); 
                }
        }

        /// <summary>
        /// None of the addCardToTrick overloads places the card in a grid; they only set its trick
        /// data and z-order and append it to cardsToTrick.
        /// </summary>
        public void addCardToTrick(Card card, int positionToTrick)
        {
            if(card == null) return; 
            card.TrickPosition = positionToTrick;
            card.IsFaceUp = true;
            Panel.SetZIndex(cardToTrick, card.TrickPosition);
            cardsToTrick.Add(card); 
        }

        
        /// <summary>
        /// Looks the card up by tag instead of the display lookup, leaves its face unchanged and
        /// clears its winner flag.
        /// </summary>
        public void addCardToTrick(int suit, int rank, int positionToTrick)
        {
            Card card = CardDeck.Instance.getCardByTag(rank | (suit * 8192));
            if (card == null) return;
            card.TrickPosition = positionToTrick;
            card.winnerCard = false; 
            Panel.SetZIndex(cardToTrick, card.TrickPosition);
            Panel.SetZIndex(cardToLastTrick, card.TrickPosition);
            cardsToTrick.Add(card);
        }
        

        public void addCardToTrick(Card card, int positionToTrick, bool trickWinner)
        {
            if (card == null) return;
            card.TrickPosition = positionToTrick;
            card.IsFaceUp = true;
            card.winnerCard = trickWinner; 
            Panel.SetZIndex(cardToTrick, card.TrickPosition);
            Panel.SetZIndex(cardToLastTrick, card.TrickPosition);
            cardsToTrick.Add(card); 
        }

        /// <summary>
        /// Clearing the archive first means the snapshot holds only this deal's plays, copied as
        /// CardArchive objects before the live list is emptied.
        /// </summary>
        public void prepareForDuplicateReplay()
        {
            IsDummy = false;
            IsHighLighted = false; 
            cardsToTrickArchive.Clear();
            foreach(Card c in cardsToTrick)
                cardsToTrickArchive.Add(new CardArchive(c)); 
            cardsToTrick.Clear();
        }

        /// <summary>
        /// Rewinds the display to a given trick count and leaves the hand unclickable.
        /// </summary>
        public void goBackTo(int numberOfTricks, bool hadPlayedToCurrent)
        {
            try
            {
                this.normalView.IsHitTestVisible = false;            
                cardToTrick.Children.RemoveRange(0, cardToTrick.Children.Count);
                cardToLastTrick.Children.RemoveRange(0, cardToLastTrick.Children.Count);
                // For example, with numberOfTricks 3 and hadPlayedToCurrent true, four cards are
                // kept: index 3 goes back to the current trick and index 2 to the last-trick grid.
                // With the flag false, three are kept and index 2 goes to the last-trick grid.
                int n = numberOfTricks;
                if (hadPlayedToCurrent) n = n + 1;
                while (cardsToTrick.Count > n)
                    cardsToTrick.RemoveAt(cardsToTrick.Count - 1);
                int index = cardsToTrick.Count - 1;
                // Returns when nothing is recorded, leaving both grids empty.
                if (index < 0 || index >= cardsToTrick.Count ) return;
                Card card;

                if (hadPlayedToCurrent)
                {
                    card = cardsToTrick[index];
                    card.IsFaceUp = true;
                    Panel.SetZIndex(cardToTrick, card.TrickPosition);
                    // A WPF element can belong to only one panel, so the card is detached from its
                    // previous parent before it is added.
                    if (card.Parent != null) ((Panel)card.Parent).Children.Remove(card); 
                    cardToTrick.Children.Add(card);
                    index--;
                }
                if (index < 0 || index >= cardsToTrick.Count) return; 
                card = cardsToTrick[index];             
                card.IsFaceUp = true;
                Panel.SetZIndex(cardToLastTrick, card.TrickPosition);
                if (card.Parent != null) ((Panel)card.Parent).Children.Remove(card); 
                cardToLastTrick.Children.Add(card);
            }
            catch (Exception ex)
            {
                MessageBox.Show("GoBackTo: " + ex.Message); 
            }
        }

        public void showForceButton()
        {
            handTray.forceButton.Visibility = Visibility.Visible; 
        }

        /// <summary>
        /// Empties the normal panel and every dummy panel but leaves both trick grids and
        /// cardsToTrick untouched.
        /// </summary>
        public void RemoveAll()
        {
            foreach(StackPanel sp in dummyViews) sp.Children.RemoveRange(0, sp.Children.Count);
            normalView.Children.RemoveRange(0,normalView.Children.Count);
        }

        public void DoNothing()
        {
        }

        /// <summary>
        /// Passes the text to this seat's tray for display.
        /// </summary>
        public void ShowMessage(string message)
        {
            handTray.ShowMessage(message); 
        }
    }
}
