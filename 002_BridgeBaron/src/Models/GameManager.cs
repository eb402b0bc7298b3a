using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Threading;
using BridgeBaron.Classes.Common;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;
using BridgeBaron.Types;
using BridgeBaronEngine;

namespace BridgeBaron.Models
{
    /// <summary>
    /// Drives the table of every offline mode: it deals through the engine (ts), lets the computer
    /// call and play until it is the human's turn, takes the human's calls and cards from the
    /// bidding box and the hand controllers, and at the end of a deal sends the score to the score
    /// frame. Seats are 0..3 = N, E, S, W; HandControllers is indexed by seat and
    /// HandControllersByPosition by screen position (0 top, 1 right, 2 bottom, 3 left).
    /// </summary>
    public class GameManager : BaseModel, iMessagePopper
    {
        private static GameManager instance;
        public static GameData gameData;

        /// <summary>
        /// Made on first use for the mode of gameData, and dropped by Dispose.
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    if (gameData != null && gameData.ChallengesMode) instance = new GameManager_Challenge();
                    else if (gameData != null && gameData.LibraryMode) instance = new GameManager_Library();
                    else if (gameData != null && gameData.TournamentsMode) instance = new GameManager_Tournament();
                    else if (gameData != null && gameData.BridgeMatchMode) instance = new GameManager_BridgeMatch();
                    else instance = new GameManager();
                }
                return instance;
            }
        }

        public static DependencyProperty ShowAllProperty = DependencyProperty.Register("ShowAll", typeof(bool), typeof(GameManager), new FrameworkPropertyMetadata(false, OnShowAllChanged));
        public static DependencyProperty TournamentsProperty = DependencyProperty.Register("Tournaments", typeof(ObservableCollection<TournamentBundle>), typeof(GameManager), new FrameworkPropertyMetadata());

        public EngineWrapper ts;
        public ThreadCommunicator tc;
        public ParContract t2ParContract;

        public BridgeTableWindow TableWindow;
        public BiddingBox BiddingBoxWindow;
        public BridgeTable bridgeTable;
        public Collection<HandController> HandControllers;
        public Collection<HandController> HandControllersByPosition;
        public BackgroundWorker BackgroundWorker_GetHint;
        public bool AutoPlayHint = false;
        public bool CloseTrickSemaphor = false;

        /// <summary>
        /// Suits in the order the hands show them, left to right; SuitOrder sets it.
        /// </summary>
        public int[] suitorder = { 3, 2, 0, 1 };
        private static readonly int[][] suitOrders = { new[] { 0, 2, 3, 1 }, new[] { 1, 3, 2, 0 }, new[] { 2, 3, 1, 0 }, new[] { 3, 2, 0, 1 } };

        public string CurrentFlowChartName = "";
        public string CurrentHintCallYesNoString = "";
        public ObservableCollection<ConventionToPractice> AvailableConventionsList { get; set; }
        public ObservableCollection<ConventionToPractice> SelectedConventionsList { get; set; }

        protected readonly JavaScriptSerializer serializer = new JavaScriptSerializer();
        private readonly Dictionary<int, int> owner = new Dictionary<int, int>();
        private int shownCalls, shownPlays, lastTrickWinner, tricksYou, tricksThem, generation;
        private bool contractShown, contractAccepted, replayStarted, dealEnded, dealLoaded, stepPending, closePending, showAllBeforeReplay;
        private BackgroundWorker parWorker;
        // The table's rotation before it turned for North declaring; -1 when it has not turned.
        private int rotateBeforeTurn = -1;

        public GameManager()
        {
            if (gameData == null || !gameData.ConventionPracticeMode) return;
            AvailableConventionsList = new ObservableCollection<ConventionToPractice>();
            SelectedConventionsList = new ObservableCollection<ConventionToPractice>();
            for (int i = 0; Conventions.ConventionNameDGForIndex(i) != ""; i++)
                AvailableConventionsList.Add(new ConventionToPractice(i));
        }

        #region Properties

        public bool ShowAll
        {
            get { return (bool)GetValue(ShowAllProperty); }
            set { SetValue(ShowAllProperty, value); }
        }

        private static void OnShowAllChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            GameManager gm = (GameManager)source;
            if (gm.HandControllers == null) return;
            foreach (HandController hc in gm.HandControllers) hc.ToggleHandVisibility();
        }

        public ObservableCollection<TournamentBundle> Tournaments
        {
            get { return (ObservableCollection<TournamentBundle>)GetValue(TournamentsProperty); }
            set { SetValue(TournamentsProperty, value); }
        }

        /// <summary>
        /// The suit shown first, normally the trump suit (notrump shows as spades); the colours
        /// then alternate.
        /// </summary>
        public int SuitOrder
        {
            get { return suitorder[0]; }
            set { suitorder = OrderOfSuits(value); }
        }

        public static int[] OrderOfSuits(int first)
        {
            return suitOrders[first >= 0 && first < 4 ? first : 3];
        }

        public virtual int WhoHasBestHand
        {
            get { return SettingsSingletonModel.Instance.WhoHasBestHand; }
            set
            {
                SettingsSingletonModel.Instance.WhoHasBestHand = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
            }
        }

        public virtual int WhoIsDealer
        {
            get { return SettingsSingletonModel.Instance.WhoIsDealer; }
            set
            {
                SettingsSingletonModel.Instance.WhoIsDealer = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
            }
        }

        private BiddingBox Box
        {
            get
            {
                if (BiddingBoxWindow == null) BiddingBoxWindow = new BiddingBox { Owner = TableWindow };
                return BiddingBoxWindow;
            }
        }

        private bool InAuction { get { return ts.InternalState == (int)EngineWrapper.EngineState.EngineStateAuction; } }
        private bool InPlay { get { return ts.InternalState == (int)EngineWrapper.EngineState.EngineStatePlay; } }

        #endregion

        #region Engine and seats

        public void EngineInit(BridgeTableWindow window)
        {
            TableWindow = window;
            bridgeTable = window.Table;
            createEngine();
            // On library and challenge deals the hint is the deal's recorded card.
            bool savedLine = gameData.LibraryMode || gameData.ChallengesMode;
            BackgroundWorker_GetHint = new BackgroundWorker();
            BackgroundWorker_GetHint.DoWork += (s, e) => e.Result = ts.getPlayHint(ts.CurrentPlayer, true, savedLine);
            BackgroundWorker_GetHint.RunWorkerCompleted += BackgroundWorker_GetHint_RunWorkerCompleted;
            loadDeal();
        }

        /// <summary>
        /// A new engine with both pairs' profiles from the settings; the human sits at MySeat.
        /// </summary>
        private void createEngine()
        {
            SettingsSingletonModel s = SettingsSingletonModel.Instance;
            // A challenge is played at one table only: the computer does not replay it.
            ts = new EngineWrapper(gameData.gameType == eGameType.DUPLICATE && !gameData.ChallengesMode);
            ts.setPairProfile(0, FileHelper.getConventionCardFilePath(s.NSConventionCard), FileHelper.getSignalingAgreementFilePath(s.NSSignalingAgreement),
                s.NSComputerSkill, s.NSPointCount, s.NSOvercallRisk, s.NSPreemptRisk, s.NSOpeningRisk, s.NSDoubleDummy);
            ts.setPairProfile(1, FileHelper.getConventionCardFilePath(s.EWConventionCard), FileHelper.getSignalingAgreementFilePath(s.EWSignalingAgreement),
                s.EWComputerSkill, s.EWPointCount, s.EWOvercallRisk, s.EWPreemptRisk, s.EWOpeningRisk, s.EWDoubleDummy);
            int seat = gameData.MySeat;
            ts.initEngine((int)gameData.gameType, seat == 0, seat == 1, seat == 2, seat == 3);
            tc = ts.getTC();
            t2ParContract = new ParContract(ts);
        }

        /// <summary>
        /// Seats the screen positions: with rotate 90 East sits at the bottom, 180 North, 270 West.
        /// Without a table the controllers already seated are turned.
        /// </summary>
        public void seatPlayers(BridgeTable bt, int rotate)
        {
            if (bt != null)
            {
                bridgeTable = bt;
                HandControllersByPosition = new Collection<HandController> { bt.topHandController, bt.rightHandController, bt.bottomHandController, bt.leftHandController };
            }
            if (HandControllersByPosition == null) return;
            HandControllers = new Collection<HandController> { null, null, null, null };
            for (int p = 0; p < 4; p++)
            {
                int seat = (p + 4 - rotate / 90) % 4;
                HandControllersByPosition[p].Seat = seat;
                HandControllers[seat] = HandControllersByPosition[p];
            }
            refreshHands();
        }

        public virtual void ForceRotation(int degree)
        {
            gameData.rotate = degree;
            rotateBeforeTurn = -1;
            seatPlayers(null, degree);
        }

        public void ReloadEngineAndDeal()
        {
            bool started = shownCalls > 0 || contractAccepted;
            cancelPending();
            ts.Dispose();
            // A game type chosen in the settings takes effect here, with its score page.
            if (gameData.PlayBridgeMode)
            {
                gameData.gameType = SettingsSingletonModel.Instance.GameType;
                TableWindow.loadScoreFrame();
            }
            createEngine();
            if (started) startGame(false);
            else loadDeal();
        }

        public virtual void Dispose()
        {
            cancelPending();
            if (t2ParContract != null) t2ParContract.CancelCalculation();
            if (tc != null) tc.RequestExit();
            gameData = null;
            instance = null;
            if (BiddingBoxWindow != null) BiddingBoxWindow.Close();
            if (ts != null) ts.Dispose();
            ts = null;
        }

        #endregion

        #region Dealing

        public virtual void loadDeal()
        {
            LoadDealNumber(gameData.dealnumber, gameData.newdealnumber);
        }

        /// <summary>
        /// Puts a deal on the table and keeps its short number, which the engine returns (for a
        /// random deal type, the number it found). The best-hand and dealer choices go with it
        /// where the table offers them (Play Bridge; other modes deal a found deal as it is): the
        /// best-hand list reads any, North..West, as the engine takes it.
        /// </summary>
        protected virtual void LoadDealNumber(int value, string lvalue)
        {
            SuitOrder = 3;
            int bestHand = gameData.PlayBridgeMode ? WhoHasBestHand : 0;
            int dealer = gameData.PlayBridgeMode ? WhoIsDealer : 4;
            int sdn = ts.loadDeal(value, lvalue, bestHand, dealer, (int)gameData.dealSourceType, SettingsSingletonModel.Instance.ComputerCanClaim);
            gameData.dealnumber = sdn;
            SettingsSingletonModel.Instance.ShortDealNumber = sdn;
            refreshHands();
            TableWindow.HandEvaluation.updateData(ts.CurrentPlayerHandEvaluation);
        }

        /// <summary>
        /// Plays the current deal again, or with nextdeal the next one, from the start.
        /// </summary>
        public virtual void startGame(bool nextdeal)
        {
            if (ts == null) return;
            cancelPending();
            // A table turned for North declaring shows the next deal as it was before.
            if (rotateBeforeTurn >= 0) ForceRotation(rotateBeforeTurn);
            if (nextdeal) gameData.dealnumber = gameData.nextDeal();
            bridgeTable.SelectDeal.Visibility = Visibility.Collapsed;
            TableWindow.Viewbox_CenterMisc.Visibility = Visibility.Collapsed;
            bridgeTable.Visibility = Visibility.Visible;
            TableWindow.BottomBar.Visibility = Visibility.Visible;
            LoadDealNumber(gameData.dealnumber, gameData.newdealnumber);
            // A deal that could not be loaded has brought back the deal picker.
            if (bridgeTable.Visibility != Visibility.Visible) return;
            resetTable();
            playOutDeal();
        }

        /// <summary>
        /// Shows the deal picker in place of the table.
        /// </summary>
        public virtual void pickNewDeal()
        {
            cancelPending();
            if (t2ParContract != null) t2ParContract.CancelCalculation();
            if (BiddingBoxWindow != null) BiddingBoxWindow.Visibility = Visibility.Collapsed;
            if (TableWindow.Viewbox_CenterMisc.Child != null)
            {
                bridgeTable.Visibility = Visibility.Hidden;
                TableWindow.Viewbox_CenterMisc.Visibility = Visibility.Visible;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed;
            }
            else
                bridgeTable.SelectDeal.Visibility = Visibility.Visible;
        }

        public void NextDealAction()
        {
            TableWindow.LoadNextDeal(null, null);
        }

        private void resetTable()
        {
            shownCalls = shownPlays = tricksYou = tricksThem = 0;
            contractShown = contractAccepted = replayStarted = dealEnded = CloseTrickSemaphor = false;
            dealLoaded = true;
            foreach (HandController hc in HandControllers) hc.Reset();
            refreshHands();
            bool[] vul = Vulnerable();
            gameData.vul = vul;
            gameData.dealer = ts.Dealer;
            gameData.declarer = gameData.dummy = -1;
            gameData.calls = new ObservableCollection<int>();
            gameData.callsT1 = new ObservableCollection<int>();
            TableWindow.DealReview.Reset(vul[0], vul[1], gameData.newdealnumber ?? "", gameData.dealnumber.ToString());
            TableWindow.SetDuplicateReplay(true);
            iExtraFrame frame = TableWindow.scoreFrame as iExtraFrame;
            if (frame != null) frame.ClearCurrentDuplicate();
            bridgeTable.TrickTray.nsTricks = "0";
            bridgeTable.TrickTray.ewTricks = "0";
            Box.setVulnerability(vul[0], vul[1]);
            Box.HideContract();
            Box.LoadAuction(new ObservableCollection<int>(), ts.Dealer);
        }

        protected bool[] Vulnerable()
        {
            int v = ts.Vulnerability;
            return new bool[] { v == 1 || v == 3, v == 2 || v == 3 };
        }

        /// <summary>
        /// Gives every seat the cards it still holds: all of them before the play, none of the
        /// played ones during it.
        /// </summary>
        public void refreshHands()
        {
            if (HandControllers == null || ts == null || ts.IsDealUninitialized) return;
            owner.Clear();
            for (int seat = 0; seat < 4; seat++)
                foreach (wCard c in ts.GetHand(seat)) owner[c.Tag] = seat;
            for (int seat = 0; seat < 4; seat++)
                HandControllers[seat].setHand(handOf(seat, true), false);
        }

        private Hand handOf(int seat, bool remaining)
        {
            HashSet<int> played = new HashSet<int>();
            wCard card;
            for (int i = 0; remaining && (card = ts.getCardToTrick(i / 4, i % 4)) != null; i++) played.Add(card.Tag);
            int[] bits = new int[4];
            foreach (KeyValuePair<int, int> c in owner)
                if (c.Value == seat && !played.Contains(c.Key)) bits[c.Key / 8192] |= c.Key % 8192;
            return new Hand(bits[3], bits[2], bits[1], bits[0]);
        }

        #endregion

        #region The auction and the play

        /// <summary>
        /// Shows what the engine has done, then lets the computer make its next call or card after
        /// the bid/play delay, until it is the human's turn or the deal ends.
        /// </summary>
        public void playOutDeal()
        {
            if (ts == null || HandControllers == null || !dealLoaded || dealEnded) return;
            syncTable();
            if (CloseTrickSemaphor) return;
            if (InAuction)
            {
                if (ts.IsHumanTurn) timeToBid();
                else computerStep();
            }
            else if (!contractAccepted)
            {
                if (!contractShown) showContract();
            }
            else if (InPlay)
            {
                if (ts.IsHumanTurn) HandControllers[ts.CurrentPlayer].TimeToPlay(ledSuit());
                else computerStep();
            }
            else
                endOfDeal();
        }

        private void computerStep()
        {
            if (stepPending) return;
            stepPending = true;
            later(SettingsSingletonModel.Instance.BidPlayDelay, () =>
            {
                stepPending = false;
                ts.stepForward(false);
                playOutDeal();
            });
        }

        /// <summary>
        /// Runs the action after a delay given in microseconds, as the delay settings hold it
        /// (CloseTrickDelay 1000000 is one second), unless a new deal has started meanwhile.
        /// </summary>
        private void later(int microseconds, Action action)
        {
            int g = generation;
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(microseconds / 1000, 1)) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                if (g == generation && ts != null) action();
            };
            timer.Start();
        }

        /// <summary>
        /// Drops the computer's pending step and trick closing, e.g. when a new deal starts.
        /// </summary>
        protected void cancelPending()
        {
            generation++;
            stepPending = closePending = false;
        }

        private int ledSuit()
        {
            if (ts.NumberOfPlaysToTrick == 0) return -1;
            return ts.getCardToTrick(ts.NumberOfTricks, 0).Suit;
        }

        /// <summary>
        /// Brings the screen up to the engine: new calls, new cards, and the start of the
        /// computer's replay of a duplicate board.
        /// </summary>
        private void syncTable()
        {
            if (ts.InDuplicateReplay && !replayStarted) startReplay();
            if (shownCalls != ts.NumberOfCalls) showAuction();
            wCard card;
            while ((card = ts.getCardToTrick(shownPlays / 4, shownPlays % 4)) != null) showPlay(card);
            if (CloseTrickSemaphor && !closePending)
            {
                closePending = true;
                later(SettingsSingletonModel.Instance.CloseTrickDelay, () =>
                {
                    closePending = false;
                    CloseTrickAction();
                    playOutDeal();
                });
            }
        }

        private void showAuction()
        {
            shownCalls = ts.NumberOfCalls;
            gameData.calls = new ObservableCollection<int>(ts.Calls);
            TableWindow.DealReview.LoadAuction(gameData.calls, ts.Dealer);
            ObservableCollection<int> calls = new ObservableCollection<int>(gameData.calls);
            if (InAuction && ts.IsHumanTurn) calls.Add(Call.QUESTION_MARK);
            Box.LoadAuction(calls, ts.Dealer);
        }

        private void showPlay(wCard card)
        {
            if (shownPlays % 4 == 0) CloseTrickAction();
            HandControllers[owner[card.Tag]].showCardToTrick(card.Suit, card.Rank, shownPlays % 4 + 1);
            shownPlays++;
            if (shownPlays == 1 && ts.DummyPlayer < 4)
                HandControllers[ts.DummyPlayer].IsDummy = true;
            if (shownPlays % 4 == 0)
            {
                lastTrickWinner = trickWinner(shownPlays / 4 - 1);
                CloseTrickSemaphor = true;
            }
        }

        /// <summary>
        /// The highest trump wins the trick, or else the highest card of the suit led.
        /// </summary>
        private int trickWinner(int trick)
        {
            // While startReplay shows the end of the first table, the replay has already begun.
            bool first = ts.InDuplicateReplay && !replayStarted;
            Func<int, int, wCard> cardAt = first ? (Func<int, int, wCard>)ts.getFirstTableCardToTrick : ts.getCardToTrick;
            wCard best = cardAt(trick, 0);
            for (int i = 1; i < 4; i++)
            {
                wCard c = cardAt(trick, i);
                if (c.Suit == best.Suit ? c.Rank > best.Rank : c.Suit == (first ? ts.FirstTableTrumpSuit : ts.TrumpSuit)) best = c;
            }
            return owner[best.Tag];
        }

        /// <summary>
        /// Moves the finished trick to the last-trick tray and counts it.
        /// </summary>
        public void CloseTrickAction()
        {
            if (!CloseTrickSemaphor) return;
            CloseTrickSemaphor = false;
            foreach (HandController hc in HandControllers) hc.closeTrick(lastTrickWinner);
            if (lastTrickWinner % 2 == gameData.MySeat % 2) tricksYou++;
            else tricksThem++;
            bridgeTable.TrickTray.nsTricks = tricksYou.ToString();
            bridgeTable.TrickTray.ewTricks = tricksThem.ToString();
            TableWindow.DealReview.LoadTricks(HandControllersByPosition);
        }

        protected virtual void timeToBid()
        {
            showAuction();
            Box.TimeToBid(ts.MinimumBid, ts.IsDoubleLegal, ts.IsRedoubleLegal);
        }

        /// <summary>
        /// The human's call; a call the engine refuses is asked for again.
        /// </summary>
        public virtual void makeCall(int call)
        {
            if (ts == null || !InAuction || !ts.IsHumanTurn) return;
            int calls = ts.NumberOfCalls;
            ts.forceCall(call, false);
            if (ts.NumberOfCalls == calls)
            {
                timeToBid();
                return;
            }
            this.Dispatcher.BeginInvoke(new Action(() => playOutDeal()));
        }

        /// <summary>
        /// The human's card; false when it is not his turn or the card is not legal.
        /// </summary>
        public virtual bool makePlay(int suit, int rank)
        {
            if (CloseTrickSemaphor) CloseTrickAction();
            if (tc != null) tc.RequestStop();
            if (ts == null || !InPlay || !ts.IsHumanTurn) return false;
            if (!ts.forcePlay(suit, rank, false))
            {
                HandControllers[ts.CurrentPlayer].TimeToPlay(-1);
                return false;
            }
            this.Dispatcher.BeginInvoke(new Action(() => playOutDeal()));
            return true;
        }

        private void showContract()
        {
            contractShown = true;
            bool passed = ts.DeclarerPlayer > 3;
            Box.DisplayContract(passed ? BBStrings.GetString("PassedOut") : ContractText(), passed);
        }

        protected string ContractText()
        {
            string contract = Calls.Instance.getHTMLTitle(ts.CurrentContract);
            if (ts.Doubling == Call.DBL || ts.Doubling == Call.REDOUBLE)
                return String.Format(BBStrings.GetString("ContractDbldStr"), contract, Calls.Instance.getTitle(ts.Doubling), Player.playerStr(ts.DeclarerPlayer));
            return String.Format(BBStrings.GetString("ContractStr"), contract, Player.playerStr(ts.DeclarerPlayer));
        }

        /// <summary>
        /// The human has accepted the contract (or the pass-out) in the bidding box.
        /// </summary>
        public void startPlay()
        {
            if (ts == null) return;
            contractAccepted = true;
            if (InPlay)
            {
                gameData.declarer = ts.DeclarerPlayer;
                gameData.dummy = ts.DummyPlayer;
                SuitOrder = ts.TrumpSuit;
                // With RotateNorthDeclarer, North declaring turns the table so North sits at the bottom.
                if (ts.DeclarerPlayer == 0 && SettingsSingletonModel.Instance.RotateNorthDeclarer)
                {
                    int before = rotateBeforeTurn >= 0 ? rotateBeforeTurn : gameData.rotate;
                    ForceRotation(180);
                    rotateBeforeTurn = before;
                }
                refreshHands();
            }
            this.Dispatcher.BeginInvoke(new Action(() => playOutDeal()));
        }

        /// <summary>
        /// The computer replays a duplicate board at the second table: the first table's play is
        /// archived and the human's buttons rest until the replay ends.
        /// </summary>
        private void startReplay()
        {
            wCard card;
            while ((card = ts.getFirstTableCardToTrick(shownPlays / 4, shownPlays % 4)) != null) showPlay(card);
            replayStarted = true;
            CloseTrickAction();
            gameData.callsT1 = new ObservableCollection<int>(gameData.calls);
            foreach (HandController hc in HandControllers) hc.prepareForDuplicateReplay();
            shownCalls = shownPlays = tricksYou = tricksThem = 0;
            contractShown = contractAccepted = true;
            SuitOrder = 3;
            refreshHands();
            showAllBeforeReplay = ShowAll;
            ShowAll = SettingsSingletonModel.Instance.DuplicateReplayAllVisible;
            TableWindow.SetDuplicateReplay(false);
        }

        /// <summary>
        /// Shows all four hands and sends the score to the score frame.
        /// </summary>
        protected virtual void endOfDeal()
        {
            dealEnded = true;
            CloseTrickAction();
            if (replayStarted) ShowAll = showAllBeforeReplay;
            for (int seat = 0; seat < 4; seat++) HandControllers[seat].setHand(handOf(seat, false), true);
            TableWindow.DealReview.LoadTricks(HandControllersByPosition);
            TableWindow.SetDuplicateReplay(true);
            iExtraFrame frame = TableWindow.scoreFrame as iExtraFrame;
            if (frame == null || gameData.ChallengesMode)
            {
                TableWindow.InfoView.SelectedIndex = BridgeTableWindow.ReviewTabIndex;
                return;
            }
            if (gameData.gameType == eGameType.MATCH)
            {
                Dictionary<string, string> score = serializer.Deserialize<Dictionary<string, string>>(ts.getMatchScore());
                score["contract"] = Uri.EscapeDataString(ts.DeclarerPlayer > 3 ? BBStrings.GetString("PassedOut") : ContractText() + " " + ts.TricksOverUnder);
                DealRecordWrapper dr = new DealRecordWrapper();
                ts.copyDeal(dr);
                gameData.BridgeMatch.addBoardScore(score, gameData.dealNumbersPosition, dr);
                frame.LoadScore(score);
            }
            else if (gameData.gameType == eGameType.RUBBER || gameData.gameType == eGameType.CHICAGO)
                frame.LoadScore(serializer.Deserialize<Dictionary<string, string>>(ts.RubberScore));
            else
                frame.LoadScore(serializer.Deserialize<Dictionary<string, string>>(ts.DuplicateScore));
            TableWindow.InfoView.SelectedIndex = BridgeTableWindow.ScoreTabIndex;
        }

        #endregion

        #region Buttons: hint, claim, undo, forward, rewind

        public virtual void showHint()
        {
            if (ts == null || !ts.IsHumanTurn) return;
            if (InAuction)
            {
                // In convention practice the hint names the convention the deal was found for.
                DGResult found = null;
                if (gameData.ConventionPracticeMode && gameData.GeneratedDeals != null)
                    found = gameData.GeneratedDeals.FirstOrDefault(it => it.DealNumber == gameData.dealnumber);
                if (found != null && found.ConventionId >= 0)
                    Box.DisplayHint(ts.getExtraCallHint(), Conventions.ConventionDGForIndex(found.ConventionId), CPExplanations.ExplanationForId(found.ConventionId));
                else
                    Box.DisplayHint(ts.getExtraCallHint(), "", "");
            }
            else if (InPlay && !BackgroundWorker_GetHint.IsBusy)
                BackgroundWorker_GetHint.RunWorkerAsync();
        }

        private void BackgroundWorker_GetHint_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wCard hint = e.Error == null ? e.Result as wCard : null;
            if (hint == null || ts == null || !ts.IsHumanTurn) return;
            if (AutoPlayHint)
            {
                AutoPlayHint = false;
                makePlay(hint.CardSuit, hint.Rank);
            }
            else
                CardDeck.Instance.highLightCard(hint.Rank | (hint.CardSuit * 8192), true);
        }

        /// <summary>
        /// The rest of the tricks are played out at once.
        /// </summary>
        public void MakeAClaim()
        {
            if (ts == null || !InPlay || !contractAccepted) return;
            cancelPending();
            while (InPlay && ts.stepForward(true)) { }
            playOutDeal();
        }

        /// <summary>
        /// The computer makes the next call or card, the human's one included.
        /// </summary>
        public void OneStepForward()
        {
            if (ts == null || dealEnded || (InPlay && !contractAccepted)) return;
            CloseTrickAction();
            cancelPending();
            ts.stepForward(true);
            playOutDeal();
        }

        /// <summary>
        /// Takes back the human's last call, or his last card with everything after it.
        /// </summary>
        public void Undo()
        {
            if (ts == null || !dealLoaded || dealEnded || ts.InDuplicateReplay) return;
            List<int> calls = new List<int>(ts.Calls);
            if (InPlay)
            {
                int seatOnTurn = gameData.MySeat;
                for (int i = ts.NumberOfTricks * 4 + ts.NumberOfPlaysToTrick - 1; i >= 0; i--)
                {
                    int seat = owner[ts.getCardToTrick(i / 4, i % 4).Tag];
                    int player = seat == ts.DummyPlayer ? ts.DeclarerPlayer : seat;
                    // On the declaring side the human plays declarer's and dummy's cards.
                    if (player == seatOnTurn || player == ts.DeclarerPlayer && player % 2 == seatOnTurn % 2)
                    {
                        rewindTo(calls.Count, i);
                        return;
                    }
                }
            }
            for (int i = calls.Count - 1; i >= 0; i--)
                if ((ts.Dealer + i) % 4 == gameData.MySeat)
                {
                    rewindTo(i, 0);
                    return;
                }
        }

        /// <summary>
        /// Goes back to the call at this position of the auction.
        /// </summary>
        public void ForceCall(int index)
        {
            if (ts == null || ts.InDuplicateReplay || index < 0 || index >= ts.NumberOfCalls) return;
            rewindTo(index, 0);
        }

        /// <summary>
        /// Goes back to the play of this card.
        /// </summary>
        public void ForcePlay(int cardtag)
        {
            if (ts == null || ts.InDuplicateReplay) return;
            wCard card;
            for (int i = 0; (card = ts.getCardToTrick(i / 4, i % 4)) != null; i++)
                if (card.Tag == cardtag)
                {
                    rewindTo(ts.NumberOfCalls, i);
                    return;
                }
        }

        /// <summary>
        /// Deals the deal again and repeats its first calls and cards.
        /// </summary>
        private void rewindTo(int ncalls, int nplays)
        {
            List<int> calls = new List<int>(ts.Calls);
            List<wCard> plays = new List<wCard>();
            for (int i = 0; i < nplays; i++) plays.Add(ts.getCardToTrick(i / 4, i % 4));
            cancelPending();
            LoadDealNumber(gameData.dealnumber, gameData.newdealnumber);
            resetTable();
            for (int i = 0; i < ncalls; i++) ts.forceCall(calls[i], false);
            if (!InAuction)
            {
                contractShown = contractAccepted = true;
                SuitOrder = ts.TrumpSuit;
                refreshHands();
            }
            foreach (wCard c in plays) ts.forcePlay(c.Suit, c.Rank, false);
            if (!InAuction) Box.Hide();
            playOutDeal();
        }

        public void Request_TC_stop()
        {
            if (tc != null) tc.RequestStop();
            if (!stepPending) return;
            cancelPending();
            ts.stepForward(false);
            playOutDeal();
        }

        #endregion

        #region Par contract

        /// <summary>
        /// Starts the double-dummy analysis of the deal on the table; false when there is none.
        /// </summary>
        public bool Request_ParContract_start()
        {
            if (ts == null || !dealLoaded) return false;
            if (parWorker != null && parWorker.IsBusy) return true;
            ParContract par = new ParContract(ts);
            t2ParContract = par;
            TableWindow.ParContract.updateData(null);
            parWorker = new BackgroundWorker();
            parWorker.DoWork += (s, e) => e.Result = par.Calculate();
            // A cancelled analysis reports par contract -1, which the view cannot show.
            parWorker.RunWorkerCompleted += (s, e) => { if (e.Error == null && (bool)e.Result && par == t2ParContract && TableWindow != null) TableWindow.ParContract.updateData(par); };
            parWorker.RunWorkerAsync();
            return true;
        }

        public void Request_ParContract_stop()
        {
            if (t2ParContract != null) t2ParContract.CancelCalculation();
        }

        #endregion

        #region Review, comments, saving

        public virtual void showComment()
        {
            showComment(true);
        }

        public virtual void showComment(bool criticalplay)
        {
            if (ts == null || String.IsNullOrEmpty(ts.DealComments)) return;
            MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("Comment"), ts.DealComments, null, null, BBStrings.GetString("OK"), this, getBridgeTableCenter());
            mp.Show();
        }

        /// <summary>
        /// Both tables of the board: the human's (archived when the computer replayed it) and the
        /// replay.
        /// </summary>
        public void ShowDealReviewCompareWindow()
        {
            if (ts == null || !dealLoaded) return;
            bool[] vul = Vulnerable();
            bool replayed = gameData.callsT1.Count > 0;
            DealReviewCompare window = new DealReviewCompare { Owner = TableWindow };
            window.Reset(vul[0], vul[1], gameData.newdealnumber ?? "", gameData.dealnumber.ToString());
            window.LoadAuction(replayed ? gameData.callsT1 : gameData.calls, replayed ? gameData.calls : new ObservableCollection<int>(), ts.Dealer);
            window.LoadContract(serializer.Deserialize<Dictionary<string, string>>(ts.DuplicateScore));
            if (replayed) window.LoadTricks();
            else window.LoadTricksNoDuplicate();
            window.Show();
        }

        public void PrintDealWindow()
        {
            if (ts == null || !dealLoaded) return;
            bool[] vul = Vulnerable();
            bool replayed = gameData.callsT1.Count > 0;
            DealReviewPreviewWindow window = new DealReviewPreviewWindow { Owner = TableWindow };
            window.Reset(vul[0], vul[1], gameData.newdealnumber ?? "", gameData.dealnumber.ToString(), ts.Dealer, HandControllersByPosition);
            window.LoadAuction(replayed ? gameData.callsT1 : gameData.calls, replayed ? gameData.calls : new ObservableCollection<int>(), ts.Dealer);
            window.LoadContract(serializer.Deserialize<Dictionary<string, string>>(ts.DuplicateScore));
            window.LoadTricks();
            window.Show();
        }

        public void SaveDeal()
        {
            if (ts == null || !dealLoaded) return;
            new SaveDealWindow(ts) { Owner = TableWindow }.ShowDialog();
        }

        public Point getBridgeTableCenter()
        {
            try
            {
                return bridgeTable.PointToScreen(new Point(bridgeTable.ActualWidth / 2, bridgeTable.ActualHeight / 2));
            }
            catch (Exception)
            {
                return default(Point);
            }
        }

        /// <summary>
        /// Messages without a tag need no answer; the modes answer their own tags.
        /// </summary>
        public virtual void MessageClosedWithOK(MessagePopper message)
        {
        }

        public virtual void MessageClosedWithCancel(MessagePopper message)
        {
        }

        #endregion

        #region Flowcharts

        /// <summary>
        /// The flowchart of the situation that the engine's hinted call comes from, and the
        /// yes/no answers that lead through it to that call.
        /// </summary>
        public void calculateHintChart()
        {
            if (ts == null || !InAuction) return;
            CurrentFlowChartName = ts.HintFlowchartName ?? "";
            CurrentHintCallYesNoString = ts.HintFlowchartPath ?? "";
        }

        /// <summary>
        /// Drops the cut signs ($) of the flowchart files.
        /// </summary>
        public string NormilizeFlowChartDesc(string desc)
        {
            return (desc ?? "").Replace("$", string.Empty).Trim();
        }

        #endregion

        #region Deal generator and convention practice

        public void CPTurnONConvention(int idg)
        {
            ConventionToPractice c = AvailableConventionsList.FirstOrDefault(it => it.idg == idg);
            if (c == null) return;
            AvailableConventionsList.Remove(c);
            SelectedConventionsList.Add(c);
        }

        public void CPTurnOFFConvention(int idg)
        {
            ConventionToPractice c = SelectedConventionsList.FirstOrDefault(it => it.idg == idg);
            if (c == null) return;
            SelectedConventionsList.Remove(c);
            AvailableConventionsList.Add(c);
        }

        /// <summary>
        /// Searches deals from the seed that meet the generator's hand conditions and auction, or
        /// that practise the selected conventions, then plays the first one found.
        /// </summary>
        public void StartGeneratingDeals()
        {
            DealGeneratorWrapper dg = new DealGeneratorWrapper();
            int seed, count;
            if (gameData.DealGeneratorMode)
            {
                DealGenerator g = TableWindow.DealGenerator_Control;
                seed = Number(g.DealSeed.Text, 1);
                count = Number(g.NumberOFDeals.Text, 1);
                for (int seat = 0; seat < 4; seat++)
                    for (int c = 0; c < 6; c++)
                    {
                        string min = g.Conditions_Player[seat].Conditions_Min[c].Text, max = g.Conditions_Player[seat].Conditions_Max[c].Text;
                        if (min.Length > 0 || max.Length > 0) dg.setHandCondition(seat, c, Number(min, 0), Number(max, c < 4 ? 13 : 37));
                    }
                dg.setAuction(g.CBox_Dealer.SelectedIndex, g.calls.Where(c => c != Call.QUESTION_MARK).ToList());
            }
            else
            {
                ConventionPractice p = TableWindow.ConventionPractice_Control;
                seed = Number(p.DealSeed.Text, 1);
                count = Number(p.NumberOFDeals.Text, 1);
                dg.generateNearMisses = p.CheckBox_NearMiss.IsChecked == true;
                foreach (ConventionToPractice c in SelectedConventionsList) dg.addConvention(c.idg);
            }
            dg.startDealNumber = seed;
            dg.numberOfDealsPerType = count;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                dg.generateDeals();
                e.Result = dg.foundDeals;
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null || instance != this) return;
                gameData.GeneratedDeals = new ObservableCollection<DGResult>((List<DGResult>)e.Result);
                TableWindow.DealGeneratorResults.Label_SearchedDeals_Value.Content = dg.numberOfDealsSearched;
                TableWindow.DealGeneratorResults.Label_FoundDeals_Value.Content = dg.numberOfDealsFound;
                TableWindow.InfoView.SelectedItem = TableWindow.TabGenerator;
                if (gameData.GeneratedDeals.Count == 0) return;
                TableWindow.DealGeneratorResults.Results.SelectedIndex = 0;
                gameData.dealnumber = gameData.GeneratedDeals[0].DealNumber;
                gameData.dealSourceType = ecDealSourceType.ENTERED_DEAL;
                startGame(false);
            };
            worker.RunWorkerAsync();
        }

        private static int Number(string text, int fallback)
        {
            int value;
            return Int32.TryParse(text, out value) ? value : fallback;
        }

        #endregion

        #region Tournaments

        /// <summary>
        /// The tournaments that come with the program, then those downloaded.
        /// </summary>
        public void loadTournaments()
        {
            Tournaments = new ObservableCollection<TournamentBundle>();
            if (Directory.Exists(FileHelper.TournamentData))
                foreach (string dir in Directory.GetDirectories(FileHelper.TournamentData))
                    Tournaments.Add(new TournamentBundle(Path.GetFileName(dir), dir, false));
            loadExtraTournaments();
        }

        public void loadExtraTournaments()
        {
            if (Tournaments == null) Tournaments = new ObservableCollection<TournamentBundle>();
            foreach (TournamentBundle t in Tournaments.Where(it => it.ExtraTournament).ToList()) Tournaments.Remove(t);
            if (Directory.Exists(FileHelper.ExtraTournamentData))
                foreach (string dir in Directory.GetDirectories(FileHelper.ExtraTournamentData))
                    Tournaments.Add(new TournamentBundle(Path.GetFileName(dir), dir, true));
        }

        /// <summary>
        /// Forgets the boards played in a session.
        /// </summary>
        public virtual void resetSession(TournamentSession tsession)
        {
            if (File.Exists(tsession.SaveFilePath)) File.Delete(tsession.SaveFilePath);
            tsession.BoardsPlayed = 0;
            if (tsession.tournament != null) tsession.tournament.Finished = false;
        }

        public virtual void resetAllSessions(TournamentBundle tb)
        {
            foreach (TournamentSession s in tb.TournamentSessions) resetSession(s);
        }

        #endregion
    }
}
