/*
 * Drives a window that sets two auctions, two contract texts and two trick tables side by side,
 * each identified by its T1 or T2 control. Row 0 of each trick panel is a header whose seat labels
 * follow the Rotate dependency property. Rotate is bound to the shared game data when that data
 * exists. Rows 1 to 13 hold tricks, filled by LoadTricks or LoadTricksNoDuplicate, which clear
 * them first and then read played cards from the four hand controllers of GameManager.Instance.
 * Closing only hides the window, and its bounds are restored from and saved to Settings1.
 */
#pragma warning disable 1591

namespace BridgeBaron.GUI
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Windows;
  using System.Windows.Data;
  using System.Windows.Documents;

  using BridgeBaron.Classes.Common;
  using BridgeBaron.Models;
  using BridgeBaron.Types;
  using BridgeBaron.Properties;

  /// <summary>Interaction logic for DealReviewCompare.xaml</summary>
  public partial class DealReviewCompare : Window
    {
        /// <summary>
        /// Binds Rotate to the Rotate property of the shared game data, so a rotation change there
        /// relabels the trick headers of this window.
        /// </summary>
        public DealReviewCompare()
        {
            this.InitializeComponent();
            // With no game data there is no binding source, so the window still opens but Rotate
            // stays at its default and the headers keep their laid-out labels.
            if (GameManager.gameData == null)
                return;
            var b = new System.Windows.Data.Binding("Rotate");
            b.Source = GameManager.gameData;
            BindingOperations.SetBinding(this, DealReviewCompare.RotateProperty, b);
        }

        /// <summary>
        /// Plain wrapper only: bindings set the value through SetValue directly, so any reaction to
        /// a change belongs in OnRotateChanged, not in these accessors.
        /// </summary>
        public int Rotate
        {
            get { return (int)GetValue(RotateProperty); }
            set { SetValue(RotateProperty, value); }
        }

        /// <summary>
        /// The default of -1 matches no case in OnRotateChanged, and the callback runs only when
        /// the value actually changes, so a bound value of -1 leaves the header labels as they are.
        /// </summary>
        public static DependencyProperty RotateProperty =
            DependencyProperty.Register("Rotate", typeof(int), typeof(DealReviewCompare),
               new FrameworkPropertyMetadata(-1,
                new PropertyChangedCallback(OnRotateChanged)));

        /// <summary>
        /// Rewrites the four seat labels of the header row (child 0) of both trick panels; the card
        /// slots filled by LoadTricks stay tied to their seats and do not move with the labels.
        /// </summary>
        protected static void OnRotateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            DealReviewCompare drc = (DealReviewCompare)source;
            TrickReview tr = (TrickReview)drc.TricksT1.Children[0];
            TrickReview tr2 = (TrickReview)drc.TricksT2.Children[0];

            // Each 90 degrees shifts every label back by one player index: the top label shows
            // index (4 - Rotate/90) mod 4, and right, bottom and left follow with the next indexes
            // mod 4. For 90 that gives top 3, right 0, bottom 1, left 2. Any value other than 0,
            // 90, 180 or 270 falls through and keeps the current labels.
            switch ((int)e.NewValue)
            {
                case 0: 
                    // Normal
                    tr.toplabel = Player.playerShortStr(0);
                    tr.rightlabel = Player.playerShortStr(1);
                    tr.bottomlabel = Player.playerShortStr(2);
                    tr.leftlabel = Player.playerShortStr(3);
                    tr2.toplabel = Player.playerShortStr(0);
                    tr2.rightlabel = Player.playerShortStr(1);
                    tr2.bottomlabel = Player.playerShortStr(2);
                    tr2.leftlabel = Player.playerShortStr(3);

                    break;

                case 90:
                    // Rotated
                    tr.toplabel = Player.playerShortStr(3);
                    tr.rightlabel = Player.playerShortStr(0);
                    tr.bottomlabel = Player.playerShortStr(1);
                    tr.leftlabel = Player.playerShortStr(2);
                    tr2.toplabel = Player.playerShortStr(3);
                    tr2.rightlabel = Player.playerShortStr(0);
                    tr2.bottomlabel = Player.playerShortStr(1);
                    tr2.leftlabel = Player.playerShortStr(2);
                    break;

                // Half turn: every label is two indexes away from its case 0 value, so for example
                // bottom shows 0 instead of 2.
                case 180: 
                    // Rotate 2
                    tr.toplabel = Player.playerShortStr(2);
                    tr.rightlabel = Player.playerShortStr(3);
                    tr.bottomlabel = Player.playerShortStr(0);
                    tr.leftlabel = Player.playerShortStr(1);
                    tr2.toplabel = Player.playerShortStr(2);
                    tr2.rightlabel = Player.playerShortStr(3);
                    tr2.bottomlabel = Player.playerShortStr(0);
                    tr2.leftlabel = Player.playerShortStr(1);
                    break;

                case 270:
                    // Rotate 3
                    tr.toplabel = Player.playerShortStr(1);
                    tr.rightlabel = Player.playerShortStr(2);
                    tr.bottomlabel = Player.playerShortStr(3);
                    tr.leftlabel = Player.playerShortStr(0);
                    tr2.toplabel = Player.playerShortStr(1);
                    tr2.rightlabel = Player.playerShortStr(2);
                    tr2.bottomlabel = Player.playerShortStr(3);
                    tr2.leftlabel = Player.playerShortStr(0);
                    break;
            }            
        }

    /// <summary>
    /// Prepares both auction boxes for a new deal. Both get the same vulnerability flags and an
    /// empty call list with West as dealer, and the shared deal number fields are set. Trick rows
    /// and contract texts are not touched here.
    /// </summary>
    public void Reset(bool NSVuln, bool EWVuln, string dealnumber, string shortdealnumber)
    {
      this.AuctionBoxT1.NSVulnerability = NSVuln;
      this.AuctionBoxT1.EWVulnerability = EWVuln;
      this.DealNumber.Text = dealnumber;
      this.ShortDealNumber.Text = shortdealnumber;
      // Loading an empty collection clears calls left from the previous deal until LoadAuction
      // supplies the real calls and dealer.
      this.AuctionBoxT1.LoadAuction(new ObservableCollection<int>(), Globals.WEST_POSITION);

      this.AuctionBoxT2.NSVulnerability = NSVuln;
      this.AuctionBoxT2.EWVulnerability = EWVuln;
      this.DealNumber.Text = dealnumber;
      this.ShortDealNumber.Text = shortdealnumber;
      this.AuctionBoxT2.LoadAuction(new ObservableCollection<int>(), Globals.WEST_POSITION);
    }

    /// <summary>
    /// Clears rows 1 to 13 of both trick panels: row background, card borders and all four cards.
    /// Row 0 is the header labelled by OnRotateChanged, so it is skipped. Each panel needs at least
    /// 14 children, or the indexer throws.
    /// </summary>
    public void ResetTricks()
    {

        for (int i = 0; i < 13; i++)
        {
            var t1tr = (TrickReview)TricksT1.Children[i + 1];
            t1tr.Background = null;
            t1tr.TopCardView.BorderBrush = null;
            t1tr.RightCardView.BorderBrush = null;
            t1tr.BottomCardView.BorderBrush = null;
            t1tr.LeftCardView.BorderBrush = null;
            t1tr.topcard = null;
            t1tr.rightcard = null;
            t1tr.bottomcard = null;
            t1tr.leftcard = null;
        }

        for (int i = 0; i < 13; i++)
        {
            var t1tr = (TrickReview)TricksT2.Children[i + 1];
            t1tr.Background = null;
            t1tr.TopCardView.BorderBrush = null;
            t1tr.RightCardView.BorderBrush = null;
            t1tr.BottomCardView.BorderBrush = null;
            t1tr.LeftCardView.BorderBrush = null;
            t1tr.topcard = null;
            t1tr.rightcard = null;
            t1tr.bottomcard = null;
            t1tr.leftcard = null;
        }
    }

    /// <summary>
    /// Both tables share one dealer, while each receives its own call list.
    /// </summary>
    public void LoadAuction(ObservableCollection<int> callsT1, ObservableCollection<int> callsT2, int Dealer)
    {
      this.AuctionBoxT1.LoadAuction(callsT1, Dealer);
      this.AuctionBoxT2.LoadAuction(callsT2, Dealer);
    }

    /// <summary>
    /// Reads the t1c and t2c entries of the score data, URL-decodes them, and converts the HTML
    /// they hold into a new flow document for each contract box.
    /// </summary>
    public void LoadContract(Dictionary<string, string> score)
    {
      FlowDocument flowdoc = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score, "t1c"), TextAlignment.Left);
      this.t1c.Document = flowdoc;
        
       flowdoc = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score, "t2c"), TextAlignment.Left);
       this.t2c.Document = flowdoc;

    }

    /// <summary>
    /// Fills both trick tables from the four hand controllers. Each seat's cardsToTrick goes to
    /// TricksT2 and its cardsToTrickArchive to TricksT1. The seat fixes the slot (North top, East
    /// right, South bottom, West left) and the list index fixes the row: card i lands in row i + 1,
    /// because row 0 is the header.
    /// </summary>
    public void LoadTricks()
    {
          // Starts from cleared rows, because the loops below set a row background only when a
          // card won and never clear it.
          this.ResetTricks();

          HandController hc = GameManager.Instance.HandControllersByPosition[Globals.NORTH_POSITION];
          for (int i = 0; i < hc.cardsToTrick.Count; i++)
          {
              // Cards beyond the last row are dropped instead of indexing past the panel; with 14
              // children, the card at i = 13 stops the loop.
              if (i + 1 >= this.TricksT2.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT2.Children[i + 1];
              var card = hc.cardsToTrick[i];
              tr.topcard = card;
              // A TrickPosition of 1 draws a black border around that card; any other value
              // removes the border.
              if (card.TrickPosition == 1)
                  tr.TopCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.TopCardView.BorderBrush = null;
              // North and South winners colour the row green, East and West winners red. If
              // several cards in one row are marked as winners, the seat handled last in the order
              // North, East, South, West decides the colour.
              if (card.winnerCard)
                  tr.Background = DealReview.greenBrush;
          }

          for (int i = 0; i < hc.cardsToTrickArchive.Count; i++)
          {
              if (i + 1 >= this.TricksT1.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
              var ca = hc.cardsToTrickArchive[i];
              // Archive entries are resolved to a card object through the deck by their Tag, while
              // the entry's own TrickPosition and winnerCard drive the highlight.
              var card = CardDeck.Instance.getCardByTag(ca.Tag);
              tr.topcard = card;
              if (ca.TrickPosition == 1)
                  tr.TopCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.TopCardView.BorderBrush = null;
              if (ca.winnerCard)
                  tr.Background = DealReview.greenBrush;
          }

          // East follows the same pattern into the right slots, with a red row for a winning card.
          hc = GameManager.Instance.HandControllersByPosition[Globals.EAST_POSITION];
          for (int i = 0; i < hc.cardsToTrick.Count; i++)
          {
              if (i + 1 >= this.TricksT2.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT2.Children[i + 1];
              var card = hc.cardsToTrick[i];
              tr.rightcard = card;
              if (card.TrickPosition == 1)
                  tr.RightCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.RightCardView.BorderBrush = null;
              if (card.winnerCard)
                  tr.Background = DealReview.redBrush;

          }

          for (int i = 0; i < hc.cardsToTrickArchive.Count; i++)
          {
              if (i + 1 >= this.TricksT1.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
              var ca = hc.cardsToTrickArchive[i];
              var card = CardDeck.Instance.getCardByTag(ca.Tag);
              tr.rightcard = card;
              if (ca.TrickPosition == 1)
                  tr.RightCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.RightCardView.BorderBrush = null;
              if (ca.winnerCard)
                  tr.Background = DealReview.redBrush;

          }

          // South fills the bottom slots and marks its winners green like North.
          hc = GameManager.Instance.HandControllersByPosition[Globals.SOUTH_POSITION];
          for (int i = 0; i < hc.cardsToTrick.Count; i++)
          {
              if (i + 1 >= this.TricksT2.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT2.Children[i + 1];
              var card = hc.cardsToTrick[i];
              tr.bottomcard = card;
              if (card.TrickPosition == 1)
                  tr.BottomCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.BottomCardView.BorderBrush = null;
              if (card.winnerCard)
                  tr.Background = DealReview.greenBrush;
          }

          for (int i = 0; i < hc.cardsToTrickArchive.Count; i++)
          {
              if (i + 1 >= this.TricksT1.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
              var ca = hc.cardsToTrickArchive[i];
              var card = CardDeck.Instance.getCardByTag(ca.Tag);
              tr.bottomcard = card;
              if (ca.TrickPosition == 1)
                  tr.BottomCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.BottomCardView.BorderBrush = null;
              if (ca.winnerCard)
                  tr.Background = DealReview.greenBrush;
          }

          // West fills the left slots and marks its winners red like East.
          hc = GameManager.Instance.HandControllersByPosition[Globals.WEST_POSITION];
          for (int i = 0; i < hc.cardsToTrick.Count; i++)
          {
              if (i + 1 >= this.TricksT2.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT2.Children[i + 1];
              var card = hc.cardsToTrick[i];
              tr.leftcard = card;
              if (card.TrickPosition == 1)
                  tr.LeftCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.LeftCardView.BorderBrush = null;
              if (card.winnerCard)
                  tr.Background = DealReview.redBrush;
          }

          for (int i = 0; i < hc.cardsToTrickArchive.Count; i++)
          {
              if (i + 1 >= this.TricksT1.Children.Count)
                  break;

              TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
              var ca = hc.cardsToTrickArchive[i];
              var card = CardDeck.Instance.getCardByTag(ca.Tag);
              tr.leftcard = card;
              if (ca.TrickPosition == 1)
                  tr.LeftCardView.BorderBrush = CardDeck.blackBrush;
              else
                  tr.LeftCardView.BorderBrush = null;
              if (ca.winnerCard)
                  tr.Background = DealReview.redBrush;
          }
    }

    /// <summary>
    /// Single-table variant: only each seat's cardsToTrick is shown, in TricksT1, with the same
    /// slots, row offset and highlights as LoadTricks. TricksT2 stays empty after the reset.
    /// </summary>
    public void LoadTricksNoDuplicate()
    {
        this.ResetTricks();

        HandController hc = GameManager.Instance.HandControllersByPosition[Globals.NORTH_POSITION];
        for (int i = 0; i < hc.cardsToTrick.Count; i++)
        {
            if (i + 1 >= this.TricksT1.Children.Count)
                break;

            TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
            var card = hc.cardsToTrick[i];
            tr.topcard = card;
            if (card.TrickPosition == 1)
                tr.TopCardView.BorderBrush = CardDeck.blackBrush;
            else
                tr.TopCardView.BorderBrush = null;
            if (card.winnerCard)
                tr.Background = DealReview.greenBrush;
        }

        hc = GameManager.Instance.HandControllersByPosition[Globals.EAST_POSITION];
        for (int i = 0; i < hc.cardsToTrick.Count; i++)
        {
            if (i + 1 >= this.TricksT1.Children.Count)
                break;

            TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
            var card = hc.cardsToTrick[i];
            tr.rightcard = card;
            if (card.TrickPosition == 1)
                tr.RightCardView.BorderBrush = CardDeck.blackBrush;
            else
                tr.RightCardView.BorderBrush = null;
            if (card.winnerCard)
                tr.Background = DealReview.redBrush;

        }


        hc = GameManager.Instance.HandControllersByPosition[Globals.SOUTH_POSITION];
        for (int i = 0; i < hc.cardsToTrick.Count; i++)
        {
            if (i + 1 >= this.TricksT1.Children.Count)
                break;

            TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
            var card = hc.cardsToTrick[i];
            tr.bottomcard = card;
            if (card.TrickPosition == 1)
                tr.BottomCardView.BorderBrush = CardDeck.blackBrush;
            else
                tr.BottomCardView.BorderBrush = null;
            if (card.winnerCard)
                tr.Background = DealReview.greenBrush;
        }

        hc = GameManager.Instance.HandControllersByPosition[Globals.WEST_POSITION];
        for (int i = 0; i < hc.cardsToTrick.Count; i++)
        {
            if (i + 1 >= this.TricksT1.Children.Count)
                break;

            TrickReview tr = (TrickReview)this.TricksT1.Children[i + 1];
            var card = hc.cardsToTrick[i];
            tr.leftcard = card;
            if (card.TrickPosition == 1)
                tr.LeftCardView.BorderBrush = CardDeck.blackBrush;
            else
                tr.LeftCardView.BorderBrush = null;
            if (card.winnerCard)
                tr.Background = DealReview.redBrush;
        }
    }

        

    /// <summary>
    /// Closing never destroys the window: the close is cancelled and the window hidden, so the same
    /// instance can be shown again with its content intact.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
      // base.OnClosing raises the Closing event first, so handlers attached to it still run before
      // the close is cancelled.
      base.OnClosing(e);
      this.Visibility = Visibility.Hidden;
      e.Cancel = true;
    }


        /// <summary>
        /// Restores the last saved position, size and window state from the user settings when the
        /// window is initialised.
        /// </summary>
        private void DealReviewCompare_OnInitialized(object sender, System.EventArgs e)
        {
            this.Top = Settings1.Default.DealReviewCompareTop;
            this.Left = Settings1.Default.DealReviewCompareLeft;
            this.Height = Settings1.Default.DealReviewCompareHeight;
            this.Width = Settings1.Default.DealReviewCompareWidth;
            this.WindowState = Settings1.Default.DealReviewCompareState;
        }

        private void DealReviewCompare_OnClosing(object sender, CancelEventArgs e)
        {
            // Nothing is saved while minimized, so the previously stored bounds and state are kept
            // instead of a minimized window.
            if (WindowState == WindowState.Minimized)
                return;

            Settings1.Default.DealReviewCompareTop = this.Top;
            Settings1.Default.DealReviewCompareLeft = this.Left;
            Settings1.Default.DealReviewCompareHeight = this.Height;
            Settings1.Default.DealReviewCompareWidth = this.Width;
            Settings1.Default.DealReviewCompareState = this.WindowState;
            // Persists the values so the next start can restore them.
            Settings1.Default.Save();
        }
    }
}
