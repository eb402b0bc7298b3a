/*
 * Edits one bridge deal in the library window and appends it to a library file. Cards move between
 * the deck and the four hands through the owners table, and the hands are handed to the engine
 * when the auction starts. Calls and plays are entered on the engine, and showTable redraws
 * everything from the engine's state after each step. Undoing rebuilds the engine: it reloads the
 * hands and replays the kept calls and cards. EngineInit must run before seatPlayers, and
 * PrepareToSave must run before SaveDeal, because SaveDeal writes the record PrepareToSave copied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Classes.Common;
using BridgeBaron.Controllers;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.Types;
using BridgeBaronEngine;

namespace BridgeBaron.Models
{
    /// <summary>
    /// The deal editor of MyDealLibraryWindow: the cards are placed from the deck into the hands,
    /// the auction and the play are entered for all four seats, and the deal is appended to a
    /// library file through the engine. Seats are 0..3 = N, E, S, W, North at the top.
    /// </summary>
    public class MyDealManager : BaseModel
    {
        /// <summary>
        /// Shared editor; Dispose clears it, so the next Instance read builds a fresh editor with a
        /// new engine.
        /// </summary>
        private static MyDealManager instance;

        public static MyDealManager Instance
        {
            get { return instance ?? (instance = new MyDealManager()); }
        }

        /// <summary>
        /// Suit order passed to the hands for display; startPlay replaces it with the trump-based
        /// order. Suits 0..3 are clubs, diamonds, hearts, spades, as the deck holders below show,
        /// so the default puts spades, hearts, clubs, diamonds.
        /// </summary>
        public int[] suitorder = { 3, 2, 0, 1 };
        public BiddingBox BiddingBoxWindow;

        private MyDealLibraryWindow window;
        private EngineWrapper ts;
        private string saveToPath;
        private LibraryDeal editedDeal;
        private DealRecordWrapper dealRecord;
        private Collection<HandController> hands;
        /// <summary>
        /// The seat holding each card (suit * 13 + rank index, 2 = 0 .. A = 12), -1 for the deck.
        /// </summary>
        private readonly int[] owners = Enumerable.Repeat(-1, 52).ToArray();
        /// <summary>
        /// loadedDealer and loadedVulnerability stay -1 until hands reach the engine, so the first
        /// StartOfAuction_Action always loads them. shownPlays counts the cards laid on the table
        /// by showTable.
        /// </summary>
        private int editSeat = 0, loadedDealer = -1, loadedVulnerability = -1, shownPlays;
        /// <summary>
        /// handsChanged starts true because the engine holds no hands yet. contractAccepted gates
        /// card play until the finished auction has been confirmed through startPlay.
        /// </summary>
        private bool handsChanged = true, contractAccepted;

        /// <summary>
        /// Created on first use, owned by the library window, and only hidden, never closed, when
        /// leaving the auction.
        /// </summary>
        private BiddingBox Box
        {
            get
            {
                if (BiddingBoxWindow == null) BiddingBoxWindow = new BiddingBox { Owner = window };
                return BiddingBoxWindow;
            }
        }

        private bool InAuction { get { return ts.InternalState == (int)EngineWrapper.EngineState.EngineStateAuction; } }

        public void EngineInit(MyDealLibraryWindow window, LibraryDeal ld, string saveToPath)
        {
            this.window = window;
            // An edited deal is saved in place of the original in its own file.
            this.saveToPath = saveToPath ?? (ld != null ? ld.libraryFile.FilePath : null);
            editedDeal = ld;
            ts = new EngineWrapper(false);
            ts.initEngine((int)eGameType.RUBBER, true, true, true, true);
            // A null deal, or one the engine cannot read, leaves every card in the deck for a new
            // deal.
            if (ld == null || !ts.loadLoadDealFromPPL(ld.libraryFile.FilePath, ld.index, ld.libraryFile.isPPL)) return;
            for (int seat = 0; seat < 4; seat++)
                foreach (wCard c in ts.GetHand(seat)) owners[Index(c.Suit, c.Rank)] = seat;
            // Each combo box shows the loaded value, and the same value is remembered so an
            // unchanged table does not reload the engine.
            loadedDealer = window.ComboBox_Dealer.SelectedIndex = ts.Dealer;
            loadedVulnerability = window.ComboBox_Vulnerability.SelectedIndex = ts.Vulnerability;
            // The engine already holds these hands, so starting the auction must not reset it.
            handsChanged = false;
            foreach (int call in ts.PPLCalls) ts.forceCall(call, false);
            // A completed saved auction counts as accepted, so play can continue at once.
            contractAccepted = !InAuction;
            // The saved play is replayed one card at a time for as long as the engine's hint
            // matches the saved card. The replay stops at the first card that differs or when no
            // hint is left.
            for (wCard c; contractAccepted && (c = ts.getPlayHint(0, false, true)) != null && ts.IsCardEquivalentToSavedCard(c.Suit, c.Rank);) ts.forcePlay(c.Suit, c.Rank, false);
            // This must come before the indexes below, because it fills the combo boxes these
            // indexes select from.
            PrepareToSave();
            NewDealInfo tab = window.NewDealTab;
            // The record the engine read from the file, distinct from the copy PrepareToSave keeps
            // for saving.
            DealRecordWrapper saved = ts.dealRecord;
            tab.ComboBox_BidOne.SelectedIndex = saved.Index_BidOne;
            tab.ComboBox_BidTwo.SelectedIndex = saved.Index_BidTwo;
            tab.ComboBox_BidThree.SelectedIndex = saved.Index_BidThree;
            tab.TextBox_BidOne.Text = saved.FootNote_BidOne;
            tab.TextBox_BidTwo.Text = saved.FootNote_BidTwo;
            tab.TextBox_BidThree.Text = saved.FootNote_BidThree;
            tab.ComboBox_LastTrick.SelectedIndex = ts.CriticalTrick;
        }

        public void seatPlayers(BridgeTable bt, int rotate, LibraryDeal ld)
        {
            // List index is the seat: top, right, bottom, left hold seats 0..3.
            hands = new Collection<HandController> { bt.topHandController, bt.rightHandController, bt.bottomHandController, bt.leftHandController };
            for (int seat = 0; seat < 4; seat++) hands[seat].Seat = seat;
            // A new deal opens with card placing; a loaded deal opens on the table.
            if (ld == null) editHands();
            else showTable();
        }

        public void setTopController(MouseButtonEventArgs e) { selectSeat(0); }
        public void setRightController(MouseButtonEventArgs e) { selectSeat(1); }
        public void setBottomController(MouseButtonEventArgs e) { selectSeat(2); }
        public void setLeftController(MouseButtonEventArgs e) { selectSeat(3); }

        private void selectSeat(int seat)
        {
            editSeat = seat;
            for (int s = 0; s < 4; s++) hands[s].IsHighLighted = s == seat;
        }

        private static int Index(int suit, int rank)
        {
            // rank is a one-bit mask; the loop finds the bit. For example, suit 2 and rank 8 (1 <<
            // 3, the 5) give 2 * 13 + 3 = 29. Only bits 0..11 are tested, so 1 << 12, the ace,
            // ends at 12.
            int index = 0;
            while (index < 12 && (1 << index) != rank) index++;
            return suit * 13 + index;
        }

        private Hand handOf(int seat)
        {
            int[] bits = new int[4];
            // Card i sets bit i % 13 in suit i / 13. The Hand constructor gets the suits from
            // spades down to clubs.
            for (int i = 0; i < 52; i++)
                if (owners[i] == seat) bits[i / 13] |= 1 << (i % 13);
            return new Hand(bits[3], bits[2], bits[1], bits[0]);
        }

        #region Placing the cards

        /// <summary>
        /// A card clicked in the deck goes to the chosen hand; a full hand passes the choice on to
        /// the next hand that has room.
        /// </summary>
        public void addCard(int suit, int rank)
        {
            // Cards are placed only on the first tab, and never into a hand that already holds 13.
            if (window.InfoView.SelectedIndex != 0 || owners.Count(o => o == editSeat) >= 13) return;
            owners[Index(suit, rank)] = editSeat;
            handsChanged = true;
            // Moves the choice along the seats until one with room is found. It makes at most four
            // steps, so with all hands full it stops rather than circling. For example, if seat 0
            // fills while seat 1 has 13 and seat 2 has 5, seat 2 is chosen.
            for (int i = 0; i < 4 && owners.Count(o => o == editSeat) >= 13; i++) selectSeat((editSeat + 1) % 4);
            editHands();
        }

        /// <summary>
        /// Shows the hands and the cards still in the deck for editing.
        /// </summary>
        public void editHands()
        {
            // The bidding box belongs to the auction, not to card placing.
            if (BiddingBoxWindow != null) BiddingBoxWindow.Hide();
            for (int seat = 0; seat < 4; seat++)
            {
                hands[seat].Reset();
                hands[seat].editHand(handOf(seat), suitorder);
                hands[seat].TimeToPlay(-1);
            }
            selectSeat(editSeat);
            SuitController[] deck = { window.clubsControler, window.diamondsControler, window.heartsControler, window.spadeControler };
            StackPanel[] holders = { window.CardDeckControl.ClubsHolder, window.CardDeckControl.DiamondsHolder, window.CardDeckControl.HeartsHolder, window.CardDeckControl.SpadesHolder };
            for (int suit = 0; suit < 4; suit++)
            {
                holders[suit].Children.Clear();
                // From ace down, so each suit row in the deck lists its highest free card first.
                for (int rank = 12; rank >= 0; rank--)
                {
                    // Cards held by a seat are left out of the deck.
                    if (owners[suit * 13 + rank] >= 0) continue;
                    Card card = CardDeck.Instance.getCardtoDisplay(suit, rank);
                    card.IsFaceUp = true;
                    card.ActionDelegate = deck[suit];
                    holders[suit].Children.Add(card);
                }
            }
        }

        #endregion

        #region The auction and the play

        /// <summary>
        /// With all 52 cards placed, the deal goes to the engine (again when the cards, the dealer
        /// or the vulnerability changed) and the auction can be entered; otherwise the cards must
        /// be placed first.
        /// </summary>
        public void StartOfAuction_Action()
        {
            // Any card still in the deck sends the user back to placing the cards.
            if (owners.Contains(-1))
            {
                window.InfoView.SelectedIndex = 0;
                return;
            }
            // SelectedIndex is -1 when nothing is chosen; that is read as 0.
            int dealer = Math.Max(window.ComboBox_Dealer.SelectedIndex, 0);
            int vulnerability = Math.Max(window.ComboBox_Vulnerability.SelectedIndex, 0);
            // Only a real change reloads the engine. Returning to the auction tab therefore keeps
            // the calls and plays already entered.
            if (handsChanged || dealer != loadedDealer || vulnerability != loadedVulnerability)
            {
                ts.loadHands(owners, dealer, vulnerability);
                loadedDealer = dealer;
                loadedVulnerability = vulnerability;
                handsChanged = false;
                // New hands mean a new auction, so any earlier contract no longer stands.
                contractAccepted = false;
            }
            showTable();
        }

        /// <summary>
        /// Lays out the hands, the auction and the cards played so far, and asks for what comes
        /// next.
        /// </summary>
        private void showTable()
        {
            // The table is rebuilt from scratch, so the count of shown cards restarts.
            shownPlays = 0;
            for (int seat = 0; seat < 4; seat++)
            {
                hands[seat].Reset();
                hands[seat].setHand(handOf(seat), false);
                hands[seat].setFaceUpHand(true);
            }
            if (window.InfoView.SelectedIndex == 1)
            {
                // Vulnerability 1 or 3 sets the first flag, 2 or 3 sets the second, and 0 sets
                // neither.
                Box.setVulnerability(loadedVulnerability == 1 || loadedVulnerability == 3, loadedVulnerability == 2 || loadedVulnerability == 3);
                Box.LoadAuction(new ObservableCollection<int>(ts.Calls), ts.Dealer);
            }
            window.DealReview.LoadAuction(new ObservableCollection<int>(ts.Calls), ts.Dealer);
            wCard card;
            // Walks the played cards in order: play n is trick n / 4, position n % 4, until the
            // engine has no card there.
            while ((card = ts.getCardToTrick(shownPlays / 4, shownPlays % 4)) != null)
            {
                // Before the first card of a new trick, the previous trick is gathered. The last
                // complete trick stays on the table until another card follows.
                if (shownPlays % 4 == 0) closeTrick();
                // The card is shown by the hand that owns it, at trick position 1..4.
                hands[owners[Index(card.Suit, card.Rank)]].showCardToTrick(card.Suit, card.Rank, shownPlays % 4 + 1);
                shownPlays++;
            }
            nextAction();
        }

        private void nextAction()
        {
            // Prompts appear only on the auction and play tab.
            if (window.InfoView.SelectedIndex != 1) return;
            // Order matters: bid during the auction, then confirm the contract (a declarer above 3
            // means passed out), then play.
            if (InAuction)
                Box.TimeToBid(ts.MinimumBid, ts.IsDoubleLegal, ts.IsRedoubleLegal);
            else if (!contractAccepted)
                Box.DisplayContract(ts.DeclarerPlayer > 3 ? BBStrings.GetString("PassedOut")
                    : String.Format(BBStrings.GetString("ContractStr"), Calls.Instance.getHTMLTitle(ts.CurrentContract), Player.playerStr(ts.DeclarerPlayer)), ts.DeclarerPlayer > 3);
            else if (ts.InternalState == (int)EngineWrapper.EngineState.EngineStatePlay)
                hands[ts.CurrentPlayer].TimeToPlay(-1);
        }

        /// <summary>
        /// Enters a call for the seat on turn; -1 takes back the last call.
        /// </summary>
        public void makeCall(int call)
        {
            // -1 undoes by replaying all calls but the last; any plays are dropped too.
            if (call == -1)
            {
                if (ts.NumberOfCalls > 0) ForceCall(ts.NumberOfCalls - 1);
                return;
            }
            // Calls after the auction has ended are ignored.
            if (!InAuction) return;
            ts.forceCall(call, false);
            showTable();
        }

        public void startPlay()
        {
            contractAccepted = true;
            // The hands are sorted around trumps only when the auction is over and the engine
            // reports a dummy seat.
            if (!InAuction && ts.DummyPlayer < 4) suitorder = GameManager.OrderOfSuits(ts.TrumpSuit);
            showTable();
        }

        /// <summary>
        /// Plays a card for the seat on turn. While the cards are being placed, a click sends the
        /// card back to the deck instead.
        /// </summary>
        public void makePlay(HandController hc, int suit, int rank)
        {
            // On the placing tab, a click on a hand card returns it to the deck, and the engine
            // must be reloaded later.
            if (window.InfoView.SelectedIndex == 0)
            {
                owners[Index(suit, rank)] = -1;
                handsChanged = true;
                editHands();
                return;
            }
            // Cards are refused before the contract is accepted, or when the engine rejects the
            // play.
            if (!contractAccepted || !ts.forcePlay(suit, rank, false)) return;
            showTable();
        }

        private void closeTrick()
        {
            // The trick before the current play count; at zero plays there is none to close.
            int trick = shownPlays / 4 - 1;
            if (trick < 0) return;
            wCard best = ts.getCardToTrick(trick, 0);
            for (int i = 1; i < 4; i++)
            {
                wCard c = ts.getCardToTrick(trick, i);
                // A card of the winning card's suit wins if it ranks higher; a card of another
                // suit wins only if it is trump. For example, with spades as trumps and a heart
                // led, a spade takes over, and then only a higher spade beats it.
                if (c.Suit == best.Suit ? c.Rank > best.Rank : c.Suit == ts.TrumpSuit) best = c;
            }
            // Every hand is told which seat owns the winning card.
            foreach (HandController hc in hands) hc.closeTrick(owners[Index(best.Suit, best.Rank)]);
        }

        /// <summary>
        /// Goes back to the call at this position of the auction.
        /// </summary>
        public void ForceCall(int index)
        {
            rewindTo(index, 0);
        }

        /// <summary>
        /// Goes back to the play of this card.
        /// </summary>
        public void ForcePlay(int cardtag)
        {
            wCard card;
            // Finds the played card by its tag and keeps all calls plus the plays before it, so
            // that card and every later one are taken back.
            for (int i = 0; (card = ts.getCardToTrick(i / 4, i % 4)) != null; i++)
                if (card.Tag == cardtag)
                {
                    rewindTo(ts.NumberOfCalls, i);
                    return;
                }
        }

        private void rewindTo(int ncalls, int nplays)
        {
            // The kept calls and plays are copied out first, because loadHands restarts the
            // engine. They are then replayed in order.
            List<int> calls = ts.Calls.Take(ncalls).ToList();
            List<wCard> plays = new List<wCard>();
            for (int i = 0; i < nplays; i++) plays.Add(ts.getCardToTrick(i / 4, i % 4));
            ts.loadHands(owners, loadedDealer, loadedVulnerability);
            foreach (int call in calls) ts.forceCall(call, false);
            foreach (wCard c in plays) ts.forcePlay(c.Suit, c.Rank, false);
            // The contract counts as accepted again whenever the replayed auction is complete.
            contractAccepted = !InAuction;
            showTable();
        }

        public void showHint()
        {
            // Hints are given for calls only.
            if (InAuction) Box.DisplayHint(ts.getExtraCallHint(), "", "");
        }

        #endregion

        #region Saving

        /// <summary>
        /// Copies the deal from the engine and offers its calls for footnotes and its tricks for
        /// the critical trick.
        /// </summary>
        public void PrepareToSave()
        {
            if (BiddingBoxWindow != null) BiddingBoxWindow.Hide();
            dealRecord = new DealRecordWrapper();
            ts.copyDeal(dealRecord);
            NewDealInfo tab = window.NewDealTab;
            tab.DataContext = dealRecord;
            // The leading empty entry makes index 0 mean none. Index k then names the k-th call or
            // trick, the same index that SaveDeal stores.
            ObservableCollection<string> calls = new ObservableCollection<string> { "" };
            foreach (int call in ts.Calls) calls.Add(Calls.Instance.getName(call).ToUpper());
            ObservableCollection<string> tricks = new ObservableCollection<string> { "" };
            for (int i = 0; i < ts.NumberOfTricks; i++)
                tricks.Add(String.Format("   {0}.   {1}  {2}  {3}  {4}", i + 1,
                    CardDeck.Instance.getCardNameByTag(ts.getCardToTrick(i, 0).Tag), CardDeck.Instance.getCardNameByTag(ts.getCardToTrick(i, 1).Tag),
                    CardDeck.Instance.getCardNameByTag(ts.getCardToTrick(i, 2).Tag), CardDeck.Instance.getCardNameByTag(ts.getCardToTrick(i, 3).Tag)));
            tab.ComboBox_BidOne.ItemsSource = tab.ComboBox_BidTwo.ItemsSource = tab.ComboBox_BidThree.ItemsSource = calls;
            tab.ComboBox_LastTrick.ItemsSource = tricks;
            // A footnote or critical trick cannot be chosen when there are no calls or tricks.
            tab.GroupBox_Call_Footnotes.Visibility = calls.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            tab.GroupBox_Last_Critical.Visibility = tricks.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Appends the deal, with its footnotes and critical trick, to the library file (an edited
        /// deal leaves its old place); a deal needs a name and a description.
        /// </summary>
        public void SaveDeal()
        {
            NewDealInfo tab = window.NewDealTab;
            // The name is checked before the description, so only one message is shown at a time.
            string missing = tab.TextBox_Name.Text.Length < 1 ? "DealNeedName" : tab.TextBox_Description.Text.Length < 1 ? "DealNeedDesc" : null;
            if (missing != null)
            {
                new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("Error"), BBStrings.GetString(missing), null, null, BBStrings.GetString("OK"), null, new Point()).ShowDialog();
                return;
            }
            ComboBox[] bids = { tab.ComboBox_BidOne, tab.ComboBox_BidTwo, tab.ComboBox_BidThree };
            TextBox[] notes = { tab.TextBox_BidOne, tab.TextBox_BidTwo, tab.TextBox_BidThree };
            // A footnote slot with no call chosen is removed from the record instead of being
            // saved empty.
            for (int i = 0; i < 3; i++)
                if (bids[i].SelectedIndex > 0) dealRecord.AddFootNote(notes[i].Text, bids[i].SelectedIndex, i);
                else dealRecord.RemoveFootNote(i);
            // No selection (-1) is stored as 0, the empty entry.
            dealRecord.LastCriticlTrick = Math.Max(tab.ComboBox_LastTrick.SelectedIndex, 0);
            // An edited deal is deleted from its old place, so the saved version goes to the end
            // of the file.
            if (editedDeal != null) editedDeal.libraryFile.engineDL.deleteDeal(saveToPath, editedDeal.index);
            dealRecord.appendToFile(saveToPath);
            // Ends the window's dialog with a true result.
            window.DialogResult = true;
        }

        #endregion

        public void Dispose()
        {
            if (BiddingBoxWindow != null) BiddingBoxWindow.Hide();
            BiddingBoxWindow = null;
            if (ts != null) ts.Dispose();
            ts = null;
            // Clearing the singleton lets the next editor start with a fresh engine and empty
            // owners.
            instance = null;
        }
    }
}
