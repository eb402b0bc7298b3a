using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using BridgeBaron.Helpers;



namespace BridgeBaron.Models
{
    /// <summary>
    /// Challenge implementation of GameManager
    ///
    /// </summary>
    public class GameManager_Challenge : GameManager
    {
        #region Dependency Properties

        public static DependencyProperty ChallengesProperty = DependencyProperty.Register("Challenges", typeof(ObservableCollection<ChallengeBundle>), typeof(GameManager_Challenge), new FrameworkPropertyMetadata());

        public ObservableCollection<ChallengeBundle> Challenges
        {
            get { return (ObservableCollection<ChallengeBundle>)GetValue(ChallengesProperty); }
            set { SetValue(ChallengesProperty, value); }
        }

        #endregion


        #region Dispose

        public override void Dispose()
        {
            // The bundle list is released before the base class disposes.
            Challenges = null;
            base.Dispose();
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Constructor will build the challenge bundles and the challenges
        /// </summary>
        public GameManager_Challenge()
            : base()
        {
            Challenges = new ObservableCollection<ChallengeBundle>();
            string path = "";
            try
            {
                path = System.IO.Path.Combine(FileHelper.ChallengesPath);
                string[] list = System.IO.Directory.GetDirectories(path);

                foreach (string directory in list)
                {
                    // A bundle whose folder or data file cannot be read is left out, and the scan
                    // goes on with the next folder.
                    try
                    {
                        ChallengeBundle cb = new ChallengeBundle(directory);

                        //get the number of records in the file first.. 
                        BridgeBaronEngine.PPLWrapper pf = new BridgeBaronEngine.PPLWrapper(String.Format("{0}{1}", cb.DataPath, cb.DataFile));
                        for (int index = 0; index < pf.numberOfDeals; index++)
                        {
                            cb.Challenges.Add(new Challenge(cb, index, pf.titleFor(index), pf.descriptionFor(index), false));
                        }
                        // The bundle is added only after all its deals are listed, so a failure
                        // partway through leaves it out entirely. A file with zero deals still
                        // adds an empty bundle.
                        Challenges.Add(cb);
                        // In demo mode, loading stops after the first bundle that loads fully. The
                        // return also skips the second challenge folder.
                        if (SettingsSingletonModel.Instance.DemoMode && Challenges.Count == 1)
                            return;
                    }
                    catch (Exception) { }
                }
                path = System.IO.Path.Combine(FileHelper.ChallengesPath25);
                list = System.IO.Directory.GetDirectories(path);

                foreach (string directory in list)
                {
                    try
                    {
                        ChallengeBundle cb = new ChallengeBundle(directory);

                        //get the number of records in the file first.. 
                        BridgeBaronEngine.PPLWrapper pf = new BridgeBaronEngine.PPLWrapper(String.Format("{0}{1}", cb.DataPath, cb.DataFile));
                        for (int index = 0; index < pf.numberOfDeals; index++)
                        {
                            cb.Challenges.Add(new Challenge(cb, index, pf.titleFor(index), pf.descriptionFor(index), false));
                        }
                        Challenges.Add(cb);
                        if (SettingsSingletonModel.Instance.DemoMode && Challenges.Count == 1)
                            return;
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ex)
            {
                // A failure listing either folder ends the scan, and bundles loaded so far are
                // kept. The message names the folder that was being read.
                MessageBox.Show("GameManager_Challenges() : " + ex.Message + "\n" + path);
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Called just after the ts is set up 
        /// </summary>
        public override void loadDeal()
        {
            if (gameData.CurrentChallenge == null)
                return;
            SuitOrder = 3;

            if (ts.loadLoadDealFromPPL(gameData.CurrentChallenge.DataFilePath, gameData.CurrentChallenge.index - 1))
            {
                refreshHands();
                TableWindow.HandEvaluation.updateData(ts.CurrentPlayerHandEvaluation);
                TableWindow.DealReview.LoadAuction(new ObservableCollection<int>(ts.PPLCalls), ts.Dealer);   // comments appear on load, AUC files appear after review
            }
        }

        /// <summary>
        /// If the deal is bad, then it would skip anormally
        /// </summary>
        protected override void LoadDealNumber(int value, string lvalue)
        {
            SuitOrder = 3;

            if (ts.loadLoadDealFromPPL(gameData.CurrentChallenge.DataFilePath, gameData.CurrentChallenge.index - 1))
            {
                refreshHands();
                TableWindow.HandEvaluation.updateData(ts.CurrentPlayerHandEvaluation);
            }
            else // bad deal so skip
            {
                // pickNewDeal does not load a deal itself. It hides the table and shows the centre
                // panel, so a bad deal returns the player to that panel.
                pickNewDeal();
            }
        }


        /// <summary>
        /// StartGame used  for Challenge Play
        /// </summary>
        /// <param name="nextdeal"></param>
        public override void startGame(bool nextdeal)
        {
            // Asking for the next deal never advances automatically. It goes back to the centre
            // panel via pickNewDeal.
            if (!nextdeal)
            {
                base.startGame(nextdeal);
            }
            else
                pickNewDeal();
        }

        /// <summary>
        /// Called on startup
        /// </summary>
        public override void pickNewDeal()
        {
            // If the centre panel is already showing, the call does nothing, so repeated calls do
            // not cancel and hide again.
            if (TableWindow.Viewbox_CenterMisc.Visibility == Visibility.Visible)
                return;

            // The computer's pending call or card is dropped, so the hidden deal does not play on.
            cancelPending();
            t2ParContract.CancelCalculation();

            if (BiddingBoxWindow != null)
                BiddingBoxWindow.Visibility = Visibility.Collapsed;
            bridgeTable.Visibility = Visibility.Hidden;                          // hide bridge table even if it's visible
            TableWindow.Viewbox_CenterMisc.Visibility = Visibility.Visible;
            TableWindow.BottomBar.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// give engine time to bid, and see what it has to say, (if nothing, then bid odds completes an auction anyway)
        /// </summary>
        protected override void timeToBid()
        {
            // The computer's call is the engine's hint call, forced without further checks.
            int call = ts.getExtraCallHint();
            ts.forceCall(call, false);
            // Queued on the dispatcher so playOutDeal runs after the current call has returned.
            this.Dispatcher.BeginInvoke((Action)(() => playOutDeal()));
        }

        /// <summary>
        /// needed in Challenge mode to avoid commenting messages
        /// </summary>
        /// <param name="suit"></param>
        /// <param name="rank"></param>
        /// <returns></returns>
        public override bool makePlay(int suit, int rank)
        {
            bool wasCloseTrick = false;

            // A click while a trick waits to be closed first closes that trick.
            if (CloseTrickSemaphor)
            {
                CloseTrickAction();
                wasCloseTrick = true;
            }

            // Any running computer-play task is stopped before this play is judged.
            tc.RequestStop();        // stop task (probably ComputerMakesPlay())

            // The click only closed a pending trick. If the next turn is not the human's, the
            // clicked card is ignored and the computer continues.
            if (wasCloseTrick && !ts.IsHumanTurn)
            {
                this.Dispatcher.BeginInvoke((Action)(() => playOutDeal()));	// trick is closed, so continue game 
                return true;
            }

            // Before the critical trick, a card that does not match the saved line is refused. The
            // card stays in hand, false is returned, and the choice made in the pop-up arrives
            // later through MessageClosedWithOK or MessageClosedWithCancel.
            if (ts.CriticalTrick > ts.NumberOfTricks)                 // critical play has not been reached yet! 
            {
                if (!ts.IsCardEquivalentToSavedCard(suit, rank))
                {
                    // pop-up
                    GUI.MessagePopper message = new GUI.MessagePopper(
                        Enum.ecMessageTags.ASK_PLAY_HINT,
                        Types.BBStrings.GetString("Challenge"),
                        Types.BBStrings.GetString("NotRequiredPlay"),
                        Types.BBStrings.GetString("Comment"),
                        Types.BBStrings.GetString("Hint"),
                        Types.BBStrings.GetString("Try"),
                        this, getBridgeTableCenter()); // addtional args

                    message.ShowDialog();   // modal
                    // the result will come through the callback.
                    // forcePlay must be done in the call back if desired
                    return false;
                }
            }

            // Read before forcePlay so it reflects the trick as it stood before this card. It is
            // true only when the critical trick is the one in progress and more than one card has
            // already gone to it.
            bool criticalPlay = (ts.CriticalTrick == ts.NumberOfTricks + 1 && ts.NumberOfPlaysToTrick > 1);
            if (!ts.forcePlay(suit, rank, false))
            {
                // When the engine refuses the card, the turn is handed back to the current
                // player's controller.
                HandControllers[ts.CurrentPlayer].TimeToPlay(-1);
                return false;
            }

            if (criticalPlay)
            {
                TableWindow.InfoView.SelectedIndex = 1;

                // pop-up
                GUI.MessagePopper message = new GUI.MessagePopper(
                    Enum.ecMessageTags.NO_TAG,
                    Types.BBStrings.GetString("CriticalPlay"),
                    ts.DealComments,
                    null,
                    null,
                    Types.BBStrings.GetString("OK"),
                    this, getBridgeTableCenter()); // addtional args

                message.ShowDialog();       // modal
                // the result will come through the callback. 
            }

            this.Dispatcher.BeginInvoke((Action)(() => playOutDeal()));
            return true;
        }


        /// <summary>
        /// Ask for a comment, but check if its a critical play
        /// </summary>
        public override void showComment()
        {
            // The parameterless call always uses the critical-play title.
            showComment(true);
        }


        /// <summary>
        /// Show the critcical play message at the right time
        /// </summary>
        /// <param name="criticalplay"></param>
        public override void showComment(bool criticalplay)
        {
            try
            {
                TableWindow.InfoView.SelectedIndex = 1;

                // The critical-play title is used when criticalplay is true; otherwise the deal
                // description is the title.
                if (criticalplay)
                {  // pop-up
                    GUI.MessagePopper message = new GUI.MessagePopper(
                             Enum.ecMessageTags.NO_TAG,
                             Types.BBStrings.GetString("CriticalPlay"),
                             ts.DealComments,
                             null,
                             null,
                             Types.BBStrings.GetString("OK"),
                             this, getBridgeTableCenter()); // addtional args
                    message.Show();
                }
                else
                {  // pop-up
                    GUI.MessagePopper message = new GUI.MessagePopper(
                        Enum.ecMessageTags.NO_TAG,
                        ts.DealDescription,
                        ts.DealComments,
                        null,
                        null,
                        Types.BBStrings.GetString("OK"),
                        this, getBridgeTableCenter()); // addtional args
                    message.Show();
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// based on PPL line
        /// </summary>
        public override void showHint()
        {
            // Before the critical trick, the hint comes from the stored line. After it, the hint
            // is computed in the background.
            if (ts.CriticalTrick > ts.NumberOfTricks)
            {
                BridgeBaronEngine.wCard hint = ts.getPlayHint(0, true, true);
                if (!ts.IsHumanTurn)
                    return;

                // The auto-play flag is one-shot and is cleared before the queued makePlay runs.
                // That makePlay goes through the same line check as a clicked card.
                if (AutoPlayHint)
                {
                    AutoPlayHint = false;
                    this.Dispatcher.BeginInvoke((Action)(() => makePlay(hint.CardSuit, hint.Rank)));
                }
                else
                    this.Dispatcher.BeginInvoke((Action)(() => CardDeck.Instance.highLightCard((hint.Rank | (hint.CardSuit * 8192)), true)));
            }
            else
            {
                if (!ts.IsHumanTurn)
                    return;

                // RunWorkerAsync throws if the worker is already busy, so a second request is
                // dropped.
                if (!BackgroundWorker_GetHint.IsBusy)  // cannot run this combo more than once at a time
                    BackgroundWorker_GetHint.RunWorkerAsync();
            }
        }



        /// <summary>
        /// Called by Pop Up Window
        /// </summary>
        public override void MessageClosedWithOK(GUI.MessagePopper message)
        {
            switch (message.mid)
            {
                // The pop-up shows the deal comments, and the return keeps the base handler from
                // also acting on this tag.
                case Enum.ecMessageTags.ASK_PLAY_HINT:
                    TableWindow.InfoView.SelectedIndex = 1;
                    // pop-up
                    GUI.MessagePopper m = new GUI.MessagePopper(
                         Enum.ecMessageTags.NO_TAG,
                         Types.BBStrings.GetString("Challenge"),
                         ts.DealComments,
                         null,
                         null,
                         Types.BBStrings.GetString("OK"),
                         this, getBridgeTableCenter()); // addtional args
                    m.ShowDialog();   // message is display is modal
                    return;
                default:
                    break;
            }
            base.MessageClosedWithOK(message);
        }

        /// <summary>
        /// Called by Pop Up Window
        /// </summary>
        public override void MessageClosedWithCancel(GUI.MessagePopper message)
        {
            switch (message.mid)
            {
                // Returns so the base handler does not also act on this tag.
                case Enum.ecMessageTags.ASK_PLAY_HINT:
                    showHint();
                    return;
                default:
                    break;
            }
            base.MessageClosedWithCancel(message);
        }
        #endregion

        #region User Configurable Controls
        public override int WhoHasBestHand
        {
            get { return SettingsSingletonModel.Instance.WhoHasBestHand; }
            set { SettingsSingletonModel.Instance.WhoHasBestHand = value; }
        }
        public override int WhoIsDealer
        {
            get { return SettingsSingletonModel.Instance.WhoIsDealer; }
            set
            {
                SettingsSingletonModel.Instance.WhoIsDealer = value;
                // A new dealer sets ResetEngine so the setting takes effect.
                SettingsSingletonModel.Instance.ResetEngine = true;
            }
        }

        /// <summary>
        /// Rotation requests are ignored in challenge mode.
        /// </summary>
        public override void ForceRotation(int degree)
        {
        }
        #endregion
    }
}
