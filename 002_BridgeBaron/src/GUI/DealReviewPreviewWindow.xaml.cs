/*
 * Fills in and prints a one-page review sheet for a bridge deal: vulnerability, dealer, deal
 * numbers, four hands, two auctions (T1 and T2), two contract texts and two trick grids. Callers
 * fill it piecewise, with Reset for board data and hands, then LoadAuction, LoadContract and
 * LoadTricks, which reads the four HandControllers from GameManager.Instance. Reset loads an empty
 * auction into both boxes, so LoadAuction must come after it. Each trick grid holds a header
 * TrickReview at child 0 and one row per trick from child 1. The Rotate property, bound to
 * GameManager.gameData, relabels the header rows. The print button sends MainDoc to the printer at
 * a fixed page size.
 */
using BridgeBaron.Classes.Common;
using BridgeBaron.GUI;
using BridgeBaron.Models;
using BridgeBaron.Types;
using MarkupConverter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for DealReviewPreviewWindow.xaml
    /// </summary>
    public partial class DealReviewPreviewWindow : Window
    {
        /// <summary>
        /// Sizes MainDoc to a 21.6 by 27.9 cm page and, when game data exists, binds Rotate to it
        /// so the compass labels follow the table rotation.
        /// </summary>
        public DealReviewPreviewWindow()
        {
            InitializeComponent();
            // LengthConverter turns the centimetre string into device-independent units of 1/96
            // inch. For example, 21.6 / 2.54 * 96 gives about 816.4 wide, and 27.9 cm gives about
            // 1054.5 high.
            MainDoc.PageWidth = (double)(new LengthConverter().ConvertFrom("21.6cm"));
            MainDoc.PageHeight = (double)(new LengthConverter().ConvertFrom("27.9cm"));
            // Without game data there is no binding, so Rotate keeps its default of -1 and
            // OnRotateChanged never relabels the headers.
            if (GameManager.gameData != null)
            {
                var fr = new Binding("Rotate");
                fr.Source = GameManager.gameData;
                BindingOperations.SetBinding(this, DealReviewPreviewWindow.RotateProperty, fr);

            }
        }


        /// <summary>
        /// The default of -1 matches no case in OnRotateChanged. The first bound value, including
        /// 0, is therefore a real change and does fire the callback.
        /// </summary>
        public static DependencyProperty RotateProperty = DependencyProperty.Register("Rotate", typeof(int), typeof(DealReviewPreviewWindow), new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnRotateChanged)));

        public int Rotate
        {
            get { return (int)GetValue(RotateProperty); }
            set { SetValue(RotateProperty, value); }
        }

        /// <summary>
        /// Relabels the header row of both trick grids whenever Rotate changes. Each screen side
        /// shows player (side - Rotate/90) mod 4, counting sides as top 0, right 1, bottom 2, left
        /// 3.
        /// </summary>
        protected static void OnRotateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {

            DealReviewPreviewWindow window = (DealReviewPreviewWindow)source;
            // Child 0 of each grid is the header TrickReview, and the trick rows start at child 1.
            // The cast throws if that child is not a TrickReview.
            TrickReview tricksT1tr = (TrickReview)window.TricksT1.Children[0];
            TrickReview tricksT2tr = (TrickReview)window.TricksT2.Children[0];

            // Only 0, 90, 180 and 270 are handled. Any other value, including the default -1,
            // leaves the labels as they were.
            switch ((int)e.NewValue)
            {
                case 0:
                    tricksT1tr.toplabel = Player.playerShortStr(0);
                    tricksT1tr.rightlabel = Player.playerShortStr(1);
                    tricksT1tr.bottomlabel = Player.playerShortStr(2);
                    tricksT1tr.leftlabel = Player.playerShortStr(3);

                    tricksT2tr.toplabel = Player.playerShortStr(0);
                    tricksT2tr.rightlabel = Player.playerShortStr(1);
                    tricksT2tr.bottomlabel = Player.playerShortStr(2);
                    tricksT2tr.leftlabel = Player.playerShortStr(3);
                    break;
                // For example, at 90 the top side gets (0 - 1) mod 4 = player 3 and the right side
                // gets player 0, which shifts every label one seat clockwise.
                case 90:
                    tricksT1tr.toplabel = Player.playerShortStr(3);
                    tricksT1tr.rightlabel = Player.playerShortStr(0);
                    tricksT1tr.bottomlabel = Player.playerShortStr(1);
                    tricksT1tr.leftlabel = Player.playerShortStr(2);

                    tricksT2tr.toplabel = Player.playerShortStr(3);
                    tricksT2tr.rightlabel = Player.playerShortStr(0);
                    tricksT2tr.bottomlabel = Player.playerShortStr(1);
                    tricksT2tr.leftlabel = Player.playerShortStr(2);
                    break;
                case 180:
                    tricksT1tr.toplabel = Player.playerShortStr(2);
                    tricksT1tr.rightlabel = Player.playerShortStr(3);
                    tricksT1tr.bottomlabel = Player.playerShortStr(0);
                    tricksT1tr.leftlabel = Player.playerShortStr(1);

                    tricksT2tr.toplabel = Player.playerShortStr(2);
                    tricksT2tr.rightlabel = Player.playerShortStr(3);
                    tricksT2tr.bottomlabel = Player.playerShortStr(0);
                    tricksT2tr.leftlabel = Player.playerShortStr(1);
                    break;
                case 270:
                    tricksT1tr.toplabel = Player.playerShortStr(1);
                    tricksT1tr.rightlabel = Player.playerShortStr(2);
                    tricksT1tr.bottomlabel = Player.playerShortStr(3);
                    tricksT1tr.leftlabel = Player.playerShortStr(0);

                    tricksT2tr.toplabel = Player.playerShortStr(1);
                    tricksT2tr.rightlabel = Player.playerShortStr(2);
                    tricksT2tr.bottomlabel = Player.playerShortStr(3);
                    tricksT2tr.leftlabel = Player.playerShortStr(0);
                    break;
            }


        }


        /// <summary>
        /// Sets the board-level fields on both auction boxes and the header, and puts the four
        /// hands in place. HandControllers is read by index 0 to 3, so it needs at least four
        /// entries.
        /// </summary>
        public void Reset(bool NSVuln, bool EWVuln, string dealnumber, string shortdealnumber, int Dealer, Collection<HandController> HandControllers)
        {
            AuctionBoxT1.NSVulnerability = NSVuln;
            AuctionBoxT1.EWVulnerability = EWVuln;
            DealNumber.Text = dealnumber;
            ShortDealNumber.Text = shortdealnumber;
            // Clears the T1 auction by loading an empty call list, with 3 passed as the dealer.
            // LoadAuction later replaces it with the real calls and dealer.
            AuctionBoxT1.LoadAuction(new ObservableCollection<int>(), 3);
            AuctionBoxT2.NSVulnerability = NSVuln;
            AuctionBoxT2.EWVulnerability = EWVuln;
            DealNumber.Text = dealnumber;
            ShortDealNumber.Text = shortdealnumber;
            AuctionBoxT2.LoadAuction(new ObservableCollection<int>(), 3);


            // Picks one of four localised vulnerability strings. For example, NSVuln true and
            // EWVuln false shows "NS", and both false shows "None".
            if (NSVuln && EWVuln)
                VulnLabel.Content = BBStrings.GetString("Both");
            else if (NSVuln)
                VulnLabel.Content = BBStrings.GetString("NS");
            else if (EWVuln)
                VulnLabel.Content = BBStrings.GetString("EW");
            else
                VulnLabel.Content = BBStrings.GetString("None");

            DealerLabel.Content = Player.playerStr(Dealer);


            // Hand controller order maps to screen sides: 0 top, 1 right, 2 bottom, 3 left. This
            // matches the side numbering used for the trick rows.
            TopPaperStyleHand.setHand(HandControllers[0].getHand());
            RightPaperStyleHand.setHand(HandControllers[1].getHand());
            BottomPaperStyleHand.setHand(HandControllers[2].getHand());
            LeftPaperStyleHand.setHand(HandControllers[3].getHand());

        }

        /// <summary>
        /// Empties the 13 trick rows of both grids, clearing the row background, the four card
        /// border highlights and the four cards. Each grid must have at least 14 children, the
        /// header plus 13 rows. Framed is not touched here.
        /// </summary>
        public void ResetTricks()
        {
            for (int i = 0; i < 13; i++)
            {
                // i + 1 skips the header row at child 0, so trick 0 lands in child 1 and trick 12
                // in child 13.
                TrickReview tmp = (TrickReview)TricksT1.Children[i + 1];
                tmp.Background = null;
                tmp.TopCardView.BorderBrush = null;
                tmp.RightCardView.BorderBrush = null;
                tmp.BottomCardView.BorderBrush = null;
                tmp.LeftCardView.BorderBrush = null;
                tmp.topcard = null;
                tmp.rightcard = null;
                tmp.bottomcard = null;
                tmp.leftcard = null;
            }
            for (int i = 0; i < 13; i++)
            {
                TrickReview tmp = (TrickReview)TricksT2.Children[i + 1];
                tmp.Background = null;
                tmp.TopCardView.BorderBrush = null;
                tmp.RightCardView.BorderBrush = null;
                tmp.BottomCardView.BorderBrush = null;
                tmp.LeftCardView.BorderBrush = null;
                tmp.topcard = null;
                tmp.rightcard = null;
                tmp.bottomcard = null;
                tmp.leftcard = null;
            }


        }

        /// <summary>
        /// Both auction boxes share the same dealer, and each takes its own call list.
        /// </summary>
        public void LoadAuction(ObservableCollection<int> callsT1, ObservableCollection<int> callsT2, int Dealer)
        {
            AuctionBoxT1.LoadAuction(callsT1, Dealer);
            AuctionBoxT2.LoadAuction(callsT2, Dealer);
        }

        /// <summary>
        /// Reads the "t1c" and "t2c" entries from the score dictionary, URL-decodes them and
        /// renders each HTML fragment as a left-aligned FlowDocument in its contract box.
        /// </summary>
        public void LoadContract(Dictionary<string, string> score)
        {
            t1c.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score, "t1c"), TextAlignment.Left);
            t2c.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score, "t2c"), TextAlignment.Left);
        }

        /// <summary>
        /// Fills both trick grids. TricksT2 gets the live trick cards (cardsToTrick), and TricksT1
        /// gets the archived ones (cardsToTrickArchive). If no position has any archived card, it
        /// falls back to the single-grid layout.
        /// </summary>
        public void LoadTricks()
        {

            // The fallback only runs when all four archives are empty; a single archived card
            // anywhere selects the two-grid layout.
            if (GameManager.Instance.HandControllersByPosition[0].cardsToTrickArchive.Count == 0 &&
                GameManager.Instance.HandControllersByPosition[1].cardsToTrickArchive.Count == 0 &&
                GameManager.Instance.HandControllersByPosition[2].cardsToTrickArchive.Count == 0 &&
                GameManager.Instance.HandControllersByPosition[3].cardsToTrickArchive.Count == 0)
            {
                LoadTricksNoDuplicate();
                return;
            }

            // BaronBoard is shown only in the two-grid layout. LoadTricksNoDuplicate hides it
            // again.
            BaronBoard.Visibility = Visibility.Visible;
            // Clearing first means rows left over from an earlier deal never show through. The
            // loops below add to the rows; they do not clear them.
            ResetTricks();

            HandController HandTop = GameManager.Instance.HandControllersByPosition[0];
            // The loop index is the trick number: card ii of a hand goes into row ii + 1. The four
            // position loops each fill one side of the same rows.
            for (int ii = 0; ii < HandTop.cardsToTrick.Count; ii++)
            {
                // Stops once the grid has no row for this trick, so a hand with more cards than
                // rows is cut short rather than indexing past the grid.
                if (ii + 1 >= TricksT2.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT2.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandTop.cardsToTrick[ii];
                tmp.topcard = card;
                // A card whose TrickPosition is 1 gets a black border. Any other value clears the
                // border set for that side by an earlier loop.
                if (card.TrickPosition == 1)
                    tmp.TopCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.TopCardView.BorderBrush = null;
                // For top and bottom cards, a winning card colours the whole row green. The right
                // and left loops set no background.
                if (card.winnerCard)
                    tmp.Background = DealReview.greenBrush;

            }
            // The archive loops mirror the live loops, but they fill TricksT1 and read CardArchive
            // entries.
            for (int ii = 0; ii < HandTop.cardsToTrickArchive.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                CardArchive card = HandTop.cardsToTrickArchive[ii];
                // The archive holds only a tag, so the matching Card is fetched from the shared
                // CardDeck. TrickPosition and winnerCard still come from the archive entry, not
                // from that Card.
                Card localCard = CardDeck.Instance.getCardByTag(card.Tag);
                tmp.topcard = localCard;
                if (card.TrickPosition == 1)
                    tmp.TopCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.TopCardView.BorderBrush = null;
                if (card.winnerCard)
                    tmp.Background = DealReview.greenBrush;

            }

            // Right and left cards get a border highlight but never change the row background.
            HandController HandRight = GameManager.Instance.HandControllersByPosition[1];
            for (int ii = 0; ii < HandRight.cardsToTrick.Count; ii++)
            {
                if (ii + 1 >= TricksT2.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT2.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandRight.cardsToTrick[ii];
                tmp.rightcard = card;
                if (card.TrickPosition == 1)
                    tmp.RightCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.RightCardView.BorderBrush = null;

            }
            for (int ii = 0; ii < HandRight.cardsToTrickArchive.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                CardArchive card = HandRight.cardsToTrickArchive[ii];
                Card localCard = CardDeck.Instance.getCardByTag(card.Tag);

                tmp.rightcard = localCard;
                if (card.TrickPosition == 1)
                    tmp.RightCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.RightCardView.BorderBrush = null;

            }

            HandController HandBottom = GameManager.Instance.HandControllersByPosition[2];
            for (int ii = 0; ii < HandBottom.cardsToTrick.Count; ii++)
            {
                if (ii + 1 >= TricksT2.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT2.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandBottom.cardsToTrick[ii];
                tmp.bottomcard = card;
                if (card.TrickPosition == 1)
                    tmp.BottomCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.BottomCardView.BorderBrush = null;
                if (card.winnerCard)
                    tmp.Background = DealReview.greenBrush;
            }
            for (int ii = 0; ii < HandBottom.cardsToTrickArchive.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                CardArchive card = HandBottom.cardsToTrickArchive[ii];
                Card localCard = CardDeck.Instance.getCardByTag(card.Tag);
                tmp.bottomcard = localCard;
                if (card.TrickPosition == 1)
                    tmp.BottomCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.BottomCardView.BorderBrush = null;
                if (card.winnerCard)
                    tmp.Background = DealReview.greenBrush;

            }

            HandController HandLeft = GameManager.Instance.HandControllersByPosition[3];
            for (int ii = 0; ii < HandLeft.cardsToTrick.Count; ii++)
            {
                if (ii + 1 >= TricksT2.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT2.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandLeft.cardsToTrick[ii];
                tmp.leftcard = card;
                if (card.TrickPosition == 1)
                    tmp.LeftCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.LeftCardView.BorderBrush = null;

            }
            for (int ii = 0; ii < HandLeft.cardsToTrickArchive.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                CardArchive card = HandLeft.cardsToTrickArchive[ii];
                Card localCard = CardDeck.Instance.getCardByTag(card.Tag);
                tmp.leftcard = localCard;
                if (card.TrickPosition == 1)
                    tmp.LeftCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.LeftCardView.BorderBrush = null;

            }



        }

        /// <summary>
        /// Single-grid layout: only TricksT1 is filled, from the live cardsToTrick lists. TricksT2
        /// stays as ResetTricks left it.
        /// </summary>
        public void LoadTricksNoDuplicate()
        {
            ResetTricks();
            // Hides BaronBoard, which LoadTricks shows in the two-grid layout.
            BaronBoard.Visibility = Visibility.Hidden;
            // Same per-side rules as LoadTricks: black border where TrickPosition is 1, and a
            // green row for a winning top or bottom card.
            HandController HandTop = GameManager.Instance.HandControllersByPosition[0];
            for (int ii = 0; ii < HandTop.cardsToTrick.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandTop.cardsToTrick[ii];
                tmp.topcard = card;
                if (card.TrickPosition == 1)
                    tmp.TopCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.TopCardView.BorderBrush = null;
                if (card.winnerCard)
                    tmp.Background = DealReview.greenBrush;

            }
            HandController HandRight = GameManager.Instance.HandControllersByPosition[1];
            for (int ii = 0; ii < HandRight.cardsToTrick.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandRight.cardsToTrick[ii];
                tmp.rightcard = card;
                if (card.TrickPosition == 1)
                    tmp.RightCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.RightCardView.BorderBrush = null;

            }
            HandController HandBottom = GameManager.Instance.HandControllersByPosition[2];
            for (int ii = 0; ii < HandBottom.cardsToTrick.Count; ii++)
            {
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandBottom.cardsToTrick[ii];
                tmp.bottomcard = card;
                if (card.TrickPosition == 1)
                    tmp.BottomCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.BottomCardView.BorderBrush = null;
                if (card.winnerCard)
                    tmp.Background = DealReview.greenBrush;
            }
            HandController HandLeft = GameManager.Instance.HandControllersByPosition[3];
            for (int ii = 0; ii < HandLeft.cardsToTrick.Count; ii++)
            {
                // Bounded by the child count of TricksT1, the only grid this method writes to.
                if (ii + 1 >= TricksT1.Children.Count)
                    break;

                TrickReview tmp = (TrickReview)TricksT1.Children[ii + 1];
                tmp.Framed = true;

                Card card = HandLeft.cardsToTrick[ii];
                tmp.leftcard = card;
                if (card.TrickPosition == 1)
                    tmp.LeftCardView.BorderBrush = CardDeck.blackBrush;
                else
                    tmp.LeftCardView.BorderBrush = null;
            }

        }

        /// <summary>
        /// Prints MainDoc through the standard print dialog at the fixed page size, then restores
        /// the on-screen page size and the button.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog pd = new PrintDialog();

            // Saves the current page size so the preview can be put back after printing, since the
            // page size may have changed since construction.
            var oldWidth = MainDoc.PageWidth;
            var oldHeight = MainDoc.PageHeight;
            MainDoc.PageWidth = (double)(new LengthConverter().ConvertFrom("21.6cm"));
            MainDoc.PageHeight = (double)(new LengthConverter().ConvertFrom("27.9cm"));
            // Hiding the button keeps it off the printed page while the document is paginated.
            PrintButton.Visibility = Visibility.Hidden;
            // ShowDialog returns a nullable bool, and only an explicit true prints. FlowDocument
            // implements DocumentPaginator explicitly, hence the cast, and "Print button" is the
            // job description sent to the print queue.
            if (pd.ShowDialog() == true)
                pd.PrintDocument(((IDocumentPaginatorSource)MainDoc).DocumentPaginator, "Print button");


            // Runs whether the user printed or cancelled, so the window always returns to its
            // earlier layout.
            MainDoc.PageWidth = oldWidth;
            MainDoc.PageHeight = oldHeight;

            PrintButton.Visibility = Visibility.Visible;


        }
    }
}
