/*
 * Runs the bridge bidding box window: call buttons, the running auction list, the final contract
 * note and a side window for hints. Calls, hints and contract acceptance go to MyDealManager when
 * there is no game data or the new edit mode is on, and to GameManager otherwise. TimeToBid
 * unlocks and sets up the keyboard; in a game, makeCall locks it again until the next TimeToBid.
 * DisplayContract swaps the keyboard for the contract note, and AcceptContract or HideContract
 * swap it back. Window geometry is saved to settings on close and restored at initialization, and
 * spoken announcements swallow any exception.
 */
using BridgeBaron.Controllers;
using BridgeBaron.Models;
using BridgeBaron.Properties;
using BridgeBaron.Types;
using BridgeBaronEngine;
using MarkupConverter;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BridgeBaron.GUI
{
    public partial class BiddingBox
    {
        public int screenPosition = 2;

        /// <summary>
        /// Created by the first DisplayHint and reused after that; until then it is null, which is
        /// why every other member checks it before hiding it.
        /// </summary>
        private BiddingBoxExpander ExpanderWindow;

        public static readonly DependencyProperty AuctionCallsProperty =
            DependencyProperty.Register("AuctionCalls",
                typeof(ObservableCollection<int>),
                typeof(Auction),
                new UIPropertyMetadata(new ObservableCollection<int>(), OnAuctionCallsPropertyChanged));

        public BiddingBox()
        {
            InitializeComponent();
            // The flowcharts button appears only when the language setting is ENG and neither
            // online bridge mode nor the new edit mode is on; any other combination collapses it.
            if (SettingsSingletonModel.Instance.Language == "ENG" &&
                !GameManager.gameData.OnlineBridgeMode &&
                !GameManager.gameData.NewEditMode)
                flowcharts.Visibility = Visibility.Visible;
            else
                flowcharts.Visibility = Visibility.Collapsed;
            // In the new edit mode Rebid and Skip are hidden from the start, and DisplayContract
            // keeps them hidden in that mode.
            if (GameManager.gameData.NewEditMode)
            {
                RebidButton.Visibility = Visibility.Hidden;
                SkipButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets the vulnerability shown in the auction list.
        /// </summary>
        /// <param name="NSVuln">Is N-S vulnerable.</param>
        /// <param name="EWVuln">Is E-W vulnerable.</param>
        public void setVulnerability(bool NSVuln, bool EWVuln)
        {
            // The flags are only passed on to the auction list, which draws them; nothing here
            // keeps them.
            AuctionBox.NSVulnerability = NSVuln;
            AuctionBox.EWVulnerability = EWVuln;
        }


        public ObservableCollection<int> AuctionCalls
        {
            get { return (ObservableCollection<int>)GetValue(AuctionCallsProperty); }

            set { SetValue(AuctionCallsProperty, value); }
        }

        private static void OnAuctionCallsPropertyChanged(DependencyObject source,
                                                          DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles clicks and touches on the call buttons: pass, double, 2C, etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void makeCall(object sender, RoutedEventArgs e)
        {
            // A hint left over from the previous call is hidden first, so it does not stay beside
            // the box after a call is made.
            if (ExpanderWindow != null) ExpanderWindow.Hide();
            // With no game data or in the new edit mode, the call goes to MyDealManager, and this
            // path never locks the keyboard.
            if (GameManager.gameData == null || GameManager.gameData.NewEditMode)
            {
                MyDealManager.Instance.makeCall(Convert.ToInt32(((Button)sender).Tag));
            }
            else
            {
                // In a game the keyboard acts as a one-shot latch: the first click clears
                // IsHitTestVisible, so a double click or a second touch cannot send a second call.
                // Only TimeToBid sets it back to true.
                if (!BiddingKeyboard.IsHitTestVisible) return;
                BiddingKeyboard.IsHitTestVisible = false;
                // The button's Tag is converted to the call value that is passed on.
                GameManager.Instance.makeCall(Convert.ToInt32(((Button)sender).Tag));
            }
        }

        private void AcceptContract(object sender, RoutedEventArgs e)
        {
            // Play starts through the same manager that makeCall picks in this mode, then the box
            // is reset for the next auction.
            if (GameManager.gameData == null || GameManager.gameData.NewEditMode) MyDealManager.Instance.startPlay();
            else
                GameManager.Instance.startPlay();
            AfterAcceptContract();
        }

        private void AfterAcceptContract()
        {
            // Collapses the whole window but restores the keyboard under the contract note, so the
            // next TimeToBid shows a ready keyboard. Focus then goes back to the owning window.
            Visibility = Visibility.Collapsed;
            ContractNote.Visibility = Visibility.Hidden;
            BiddingKeyboard.Visibility = Visibility.Visible;
            ContractRTF.AppendText("");
            Owner.Focus();
        }

        /// <summary>
        /// Loads the auction and announces the latest call.
        /// </summary>
        /// <param name="calls"> Whole list of auction calls.</param>
        /// <param name="Dealer">The guy who started.</param>
        public void LoadAuction(ObservableCollection<int> calls, int Dealer)
        {
            // A hint shown for the previous call is hidden before the list is redrawn.
            HideHint();
            AuctionBox.LoadAuction(calls, Dealer);
            // Speech is queued through the dispatcher at ContextIdle priority, and any exception
            // from the lookup or playback is swallowed so the auction still loads. Example: for
            // the entries 1♣, Pass and the question mark, the count is 3, so the middle entry,
            // Pass, is spoken.
            if (SettingsSingletonModel.Instance.AnnounceBids)
            {
                try
                {
                    // When the newest entry is the question mark (266) of the player to call, the
                    // call before it is spoken instead. With exactly two entries ending in it,
                    // neither branch speaks.
                    if ((calls.Count > 2) && (calls.Last() == Call.QUESTION_MARK))
                        Dispatcher.Invoke(() => WMPlayer.playFile(Calls.Instance.speakCallByTag(calls[calls.Count - 2]))
                            , System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                    else if ((calls.Count > 0) && (calls.Last() != Call.QUESTION_MARK))
                        Dispatcher.Invoke(() => WMPlayer.playFile(Calls.Instance.speakCallByTag(calls.Last()))
                            , System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Called repeatedly to display all player's bids.
        /// </summary>
        /// <param name="calls">Keeps increasing with each call.</param>
        /// <param name="Dealer">Bid initiator</param>
        public void LoadAuction(ObservableCollection<wCallInfo> calls, int Dealer)
        {
            HideHint();
            AuctionBox.LoadAuction(calls, Dealer);
            // Speech here is queued at Render priority rather than ContextIdle. Example: for the
            // entries 1♠ and the question mark, the count is 2, which is greater than 1, so 1♠ is
            // spoken.
            if (SettingsSingletonModel.Instance.AnnounceBids && (GameManager.gameData.OnlineBridgeMode == false))
            {
                try
                {
                    // This overload needs only two entries before it speaks the call ahead of a
                    // trailing question mark. Speech is skipped entirely in online bridge mode.
                    if ((calls.Count > 1) && (calls.Last().Value == Call.QUESTION_MARK))
                        Dispatcher.Invoke(() => WMPlayer.playFile(Calls.Instance.speakCallByTag(calls[calls.Count - 2].Value))
                            , System.Windows.Threading.DispatcherPriority.Render, null);
                    else if ((calls.Count > 0) && (calls.Last().Value != Call.QUESTION_MARK))
                        Dispatcher.Invoke(() => WMPlayer.playFile(Calls.Instance.speakCallByTag(calls.Last().Value))
                            , System.Windows.Threading.DispatcherPriority.Render, null);
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Main calling point for making a bid. Need to set up enables, etc.
        /// </summary>
        public void TimeToBid(int minvalidcall, bool dbl, bool rdbl)
        {
            // Disabling here can result in BiddingKeyboard.IsHitTestVisible being reset
            // to true by the below code BEFORE try/catch is complete.
            BiddingKeyboard.IsHitTestVisible = true;
            // Each key in keys is enabled by comparing its Tag with minvalidcall. A child that is
            // not a Button, or a Tag that does not convert, throws; the swallowed exception ends
            // the loop, and the keys after it keep their previous state.
            try
            {
                foreach (Button b in keys.Children)
                {
                    // Tags are the call values, level * 16 + strain, so 1♣ is 16 and 7NT is 116;
                    // passing 19 enables 1♠ and everything above it. X (1), XX (2) and Pass (0) sit
                    // outside keys and are never disabled here.
                    b.IsEnabled = Convert.ToInt32(b.Tag) >= minvalidcall;
                }
            }
            catch (Exception)
            {
            }
            // Double and redouble are hidden rather than disabled, so they keep their space in the
            // layout while they are not available.
            if (dbl)
                this.dbl.Visibility = Visibility.Visible;
            else
                this.dbl.Visibility = Visibility.Hidden;
            if (rdbl)
                this.rdbl.Visibility = Visibility.Visible;
            else
                this.rdbl.Visibility = Visibility.Hidden;
            // Focus always starts on Pass, since this method never disables it.
            pass.Focus();
            // Show and then Focus bring the window back after AfterAcceptContract has collapsed
            // it.
            Show();
            Focus();
        }

        /// <summary>
        /// Shows the final contract.
        /// </summary>
        /// <param name="Contract">Final contract to display to players</param>
        /// <param name="passed">A flag for use here.</param>

        public void DisplayContract(String Contract, bool passed)
        {
            HideHint();
            // The contract arrives as an HTML string and is converted into a centered flow
            // document.
            ContractRTF.Document = HTMLtoXAML.FlowDocumentFromString(Contract, TextAlignment.Center);
            ContractNote.Visibility = Visibility.Visible;
            BiddingKeyboard.Visibility = Visibility.Hidden;
            // With no game data, only Rebid is offered.
            if (GameManager.gameData == null)
            {
                SkipButton.Visibility = Visibility.Hidden;
                RebidButton.Visibility = Visibility.Visible;
            }
            else
            {
                if (GameManager.gameData.NewEditMode)
                {
                    SkipButton.Visibility = Visibility.Hidden;
                    RebidButton.Visibility = Visibility.Hidden;
                    flowcharts.Visibility = Visibility.Hidden;
                }
                else
                    if (GameManager.gameData.ChallengesMode)
                    {
                        SkipButton.Visibility = Visibility.Visible;
                        RebidButton.Visibility = Visibility.Hidden;
                    }
                    else
                        if ((GameManager.gameData.OnlinePlayMasterMode &&
                              GameManager.gameData.onlineTable.IsPr) ||
                             !GameManager.gameData.OnlinePlaySlaveMode)
                        {
                            SkipButton.Visibility = Visibility.Visible;
                            RebidButton.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            SkipButton.Visibility = Visibility.Hidden;
                            RebidButton.Visibility = Visibility.Hidden;
                        }
            }
            // The passed flag only chooses the button label: OK when set, Play otherwise.
            if (passed)
                OKButton.Content = BBStrings.GetString("OK");
            else
                OKButton.Content = BBStrings.GetString("Play");
            Show();
            Focus();
        }

        /// <summary>
        /// Goes quickly back to playing mode.
        /// </summary>
        public void HideContract()
        {
            // Undoes DisplayContract without the collapse in AfterAcceptContract: the auction list
            // scrolls back to the top and an empty document replaces the contract text.
            AuctionBox.KeyScroller.ScrollToVerticalOffset(0);
            ContractRTF.Document = HTMLtoXAML.FlowDocumentFromString("", TextAlignment.Center);
            ContractNote.Visibility = Visibility.Hidden;
            BiddingKeyboard.Visibility = Visibility.Visible;
            if (ExpanderWindow != null) ExpanderWindow.Hide();
            Show();
            Focus();
        }


        /// <summary>
        /// Shows a hint for a convention given by its index.
        /// </summary>
        /// <param name="call"></param>
        /// <param name="convention"></param>
        /// <param name="explanation"></param>
        public void DisplayHint(int call, int convention, String explanation)
        {
            // Looks up the convention name for the index and hands it to the string overload.
            DisplayHint(call, Conventions.ConventionForIndex(convention), explanation);
        }

        /// <summary>
        /// Shows the hint window beside the bidding box and focuses the hinted call.
        /// </summary>
        /// <param name="call"></param>
        /// <param name="convention"></param>
        /// <param name="explanation"></param>
        public void DisplayHint(int call, string convention, String explanation)
        {
            if (ExpanderWindow == null)
            {
                // Making the box its owner keeps the hint window tied to the box.
                ExpanderWindow = new BiddingBoxExpander();
                ExpanderWindow.Owner = this;
            }
            var Top = this.Top;
            var Right = Left + Width;
            // The hint window goes to the right of the box unless its right edge would reach the
            // primary screen's width, in which case it goes to the left. Example: Left 1200, Width
            // 400, hint width 300 and screen width 1920 give 1600 + 300 = 1900, which is less than
            // 1920, so Left becomes 1600; with a 1900-wide screen it becomes 900.
            if (SystemParameters.PrimaryScreenWidth <= (Right + ExpanderWindow.Width))
            {
                ExpanderWindow.Left = Left - ExpanderWindow.Width;
            }
            else ExpanderWindow.Left = Right;
            ExpanderWindow.Top = Top;
            // The header text and colour come from the Call found for the hinted value.
            Call callof = Calls.Instance.getCall(call);
            ExpanderWindow.HintBox.HintGroupBox.Header = callof.title;
            ExpanderWindow.HintBox.HintGroupBox.Foreground = callof.brush;
            ExpanderWindow.HintBox.Convention = convention;
            // The explanation is localized before display; the convention is shown as given.
            ExpanderWindow.HintBox.Explanation = BBStrings.LocalizeMeaning(explanation);
            ExpanderWindow.Show();
            if (SettingsSingletonModel.Instance.AnnounceHints)
            {
                // Play the hint message before the hint verification call message.
                try
                {
                    // Send priority with a synchronous Invoke plays at once. Both files go to
                    // playFile in one array, the randomly picked pre-hint phrase first and the
                    // spoken call second.
                    Dispatcher.Invoke(
                        () => WMPlayer.playFile(new[]
                            {
                                Calls.Instance.speakPreHint((int)GameData.LongRandom(0, 2, new Random())), Calls.Instance.speakCallByTag(call)
                            })
                        , System.Windows.Threading.DispatcherPriority.Send, null);
                }
                catch (Exception)
                {
                }
            }
            // Call value 0, a pass, focuses nothing, and focus stays where it was.
            if (callof.intValue == 0) return;
            // Double and redouble have their own buttons. Any other value is searched for in keys
            // by Tag, and the search stops at the first match.
            switch (callof.intValue)
            {
                case 1:
                    dbl.Focus();
                    break;
                case 2:
                    rdbl.Focus();
                    break;
                default:
                    try
                    {
                        foreach (Button b in keys.Children)
                        {
                            if (Convert.ToInt32(b.Tag) != callof.intValue) continue;
                            b.Focus();
                            return;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }
        }

        public void HideHint()
        {
            // Does nothing until the first DisplayHint has created the hint window.
            if (ExpanderWindow == null) return;
            ExpanderWindow.Hide();
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // While game data exists, closing is cancelled outright, so the window stays open
                // during a game and its geometry is not saved then.
                if (GameManager.gameData != null)
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception)
            {
            }
            // Geometry is saved only when the window is not minimized, so the stored position and
            // size are never those of a minimized window.
            if (WindowState != WindowState.Minimized)
            {
                Settings1.Default.BiddingBoxWindowTop = Top;
                Settings1.Default.BiddingBoxWindowLeft = Left;
                Settings1.Default.BiddingBoxWindowHeight = Height;
                Settings1.Default.BiddingBoxWindowWidth = Width;
                Settings1.Default.BiddingBoxWindowState = WindowState;
                Settings1.Default.Save();
            }
            base.OnClosing(e);
        }
        

        private void LoadNextDeal(object sender, RoutedEventArgs e)
        {
            // Does nothing without game data; otherwise a new game starts with true passed to
            // startGame.
            if (GameManager.gameData == null) return;
            GameManager.Instance.startGame(true);
        }

        /// <summary>
        /// Main calling point for Hints in either Edit Mode or Challenges Modes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showHint(object sender, RoutedEventArgs e)
        {
            if (GameManager.gameData == null) return;
            if (GameManager.gameData.NewEditMode)
            {
                MyDealManager.Instance.showHint();
            }
            else GameManager.Instance.showHint();
        }


        private void RebidDeal(object sender, RoutedEventArgs e)
        {
            if (GameManager.gameData == null) return;
            // Starts the game again, passing TournamentsMode as the startGame flag.
            GameManager.Instance.startGame(GameManager.gameData.TournamentsMode);
        }

        private void actionUndo(object sender, RoutedEventArgs e)
        {
            // BBOLinux2-1811 Crash observed in Challenges when gameData is null
            // Stop trying to undo a challenges deal
            if (GameManager.gameData == null) return;
            // In the new edit mode, undo is sent to MyDealManager as the call value -1 through
            // makeCall; otherwise GameManager.Undo handles it.
            if (GameManager.gameData.NewEditMode)
            {
                MyDealManager.Instance.makeCall(-1);
            }
            else GameManager.Instance.Undo();
        }

        /// <summary>
        /// The popup is shown modally and owned by the box, so this call blocks until the popup
        /// closes.
        /// </summary>
        public void showMessagePoppoer(MessagePopper mp)
        {
            mp.Owner = this;
            mp.WindowStyle = WindowStyle.ToolWindow;
            mp.ShowDialog();
        }

        private void BiddingBox_OnInitialized(object sender, EventArgs e)
        {
            // Restores the geometry that OnClosing saved; it runs at initialization, before the
            // window is first shown.
            Top = Settings1.Default.BiddingBoxWindowTop;
            Left = Settings1.Default.BiddingBoxWindowLeft;
            Height = Settings1.Default.BiddingBoxWindowHeight;
            Width = Settings1.Default.BiddingBoxWindowWidth;
            WindowState = Settings1.Default.BiddingBoxWindowState;
        }

        private void Flowcharts_OnClick(object sender, RoutedEventArgs e)
        {

            // The hint chart is calculated before CurrentFlowChartName is read, and the chart
            // window then opens modally, centered on the box.
            GameManager.Instance.calculateHintChart();
            var window = new FlowChartWindow(GameManager.Instance.CurrentFlowChartName)
            {
                Owner = this,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.ShowDialog();

        }
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any change in the box's visibility collapses the hint window. Becoming visible also
            // hides the owner's RotateHand, and a failed cast of Owner to BridgeTableWindow is
            // swallowed.
            if (ExpanderWindow != null) ExpanderWindow.Visibility = Visibility.Collapsed;
            try
            {
                // There is only 1 of these.
                if ((bool)e.NewValue) ((BridgeTableWindow)Owner).RotateHand.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }

        private void ContractNote_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // RotateHand is shown while the contract note is visible and collapsed when it is
                // not, which links it to DisplayContract and HideContract.
                if ((bool)e.NewValue) ((BridgeTableWindow)Owner).RotateHand.Visibility = Visibility.Visible;
                else ((BridgeTableWindow)Owner).RotateHand.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
            }
        }
 

    }
}
