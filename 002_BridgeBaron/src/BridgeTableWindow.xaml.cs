/*
 * Hosts the bridge table window. The constructor picks a score page from the game type, starts the
 * engine through GameManager and seats the players. It then reads the mode flags in
 * GameManager.gameData and either fills a center panel with one mode's control and hides the
 * table, or sets up the deal buttons for offline and online play. Most button handlers forward to
 * the shared GameManager.Instance, and a one-way binding to its ShowAll value relabels the Show
 * All button. Chat arrives through a NetworkCommunicator event that is subscribed in the profile
 * constructor and removed in OnClosing, and the window's size and position are saved on close and
 * restored on initialization.
 */
using Awesomium.Core;
using BridgeBaron.Commands;
using BridgeBaron.Controllers;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Network;
using BridgeBaron.Properties;
using BridgeBaronEngine;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using BridgeBaron.Types;
using BridgeBaron.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace BridgeBaron
{
    /// <summary>
    /// Interaction logic for BridgeTableWindow.xaml
    /// </summary>
    public partial class BridgeTableWindow
    {
        /// <summary>
        /// Positions of tabs in InfoView; index 2 has no constant here. InfoView_SelectionChanged
        /// tests index 3, the ParTabIndex value, and the challenges branch of the constructor
        /// selects index 1, the ReviewTabIndex value.
        /// </summary>
        public const int ScoreTabIndex = 0;
        public const int ReviewTabIndex = 1;
        public const int ParTabIndex = 3;
        public const int HandTabIndex = 4;

        /// <summary>
        /// Starts false, and OnShowAllChangedProperty relabels Button_ShowAll on each change. The
        /// constructor binds it to GameManager.Instance.ShowAll, so the game manager's value drives
        /// the label.
        /// </summary>
        public static DependencyProperty ShowAllProperty = DependencyProperty.Register(
            "ShowAll", typeof(bool), typeof(BridgeTableWindow), new FrameworkPropertyMetadata(false, OnShowAllChangedProperty));

        /// <summary>
        /// Current score page shown in ScoreFrame. Its runtime type (RubberScore, DuplicateScore,
        /// TournamentScore or BridgeMatchScore) depends on the mode and game type, and it stays
        /// null when no constructor branch matches.
        /// </summary>
        public object scoreFrame;

        /// <summary>
        /// Shared by the Send button and the Return key binding on ChatBox, so both paths run
        /// SendCommandExecute.
        /// </summary>
        private ICommand _sendCommand;

        /// <summary>
        /// At most one of these is created, by the mode branch of the constructor, and the rest
        /// stay null. Border_MouseDown compares the center panel's child against them to choose a
        /// help page.
        /// </summary>
        public DealGenerator DealGenerator_Control;
        public ConventionPractice ConventionPractice_Control;
        public TournamentListView TournamentsList_Control;
        public ChallengesListView ChallengesList_Control;
        public MyDealsList MyDealsLis_Control;
        public MyBridgeMatches MyBridgeMatches_Control;

        /// <summary>
        /// Chains to the parameterless constructor first, so the whole table setup runs before the
        /// profile view model becomes the data context of the buddy list and score. Only this
        /// constructor subscribes to public chat, and OnClosing removes the handler.
        /// </summary>
        public BridgeTableWindow(PlayerProfileViewModel playerProfileViewModel) : this()
        {
            BuddyControl.DataContext = playerProfileViewModel;
            BuddyScore.DataContext = playerProfileViewModel;
            NetworkCommunicator.Instance.PublicMessage += OnPublicMessage;
        }

        /// <summary>
        /// The server sends the table's chat to everyone at the table, this player included.
        /// </summary>
        private void OnPublicMessage(Sfs2X.Core.BaseEvent evt)
        {
            // Reads the sender's user name and the text from the event parameters "sender" and
            // "message", then appends them to the chat view.
            LogMessage(((Sfs2X.Entities.User)evt.Params["sender"]).Name, (string)evt.Params["message"]);
        }

        public BridgeTableWindow()
        {
            // Named XAML elements such as Table, ScoreFrame and InfoView exist only after this
            // call, so every later step depends on it.
            InitializeComponent();
            // This seems like a strange place to pass the control items down...
            Table.topHandController.interpretBox = AuctionInterpretation.TopBox;
            Table.rightHandController.interpretBox = AuctionInterpretation.RightBox;
            Table.bottomHandController.interpretBox = AuctionInterpretation.BottomBox;
            Table.leftHandController.interpretBox = AuctionInterpretation.LeftBox;

            // Challenges mode is checked before the game type, so it always gets a duplicate score
            // page. Its score tab is hidden and index 1 is selected in its place. When no branch
            // matches, no score page is loaded and EngineInit is not called here.
            if (GameManager.gameData.ChallengesMode)
            {
                scoreFrame = new DuplicateScore();
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
                TabItem_Score.Visibility = Visibility.Collapsed;
                InfoView.SelectedIndex = 1;
                GameManager.Instance.EngineInit(this);
            }
            else if (GameManager.gameData.gameType == eGameType.RUBBER
                      || GameManager.gameData.gameType == eGameType.CHICAGO)
            {
                scoreFrame = new RubberScore();
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
                GameManager.Instance.EngineInit(this);
            }
            else if (GameManager.gameData.gameType == eGameType.DUPLICATE)
            {
                scoreFrame = new DuplicateScore();
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
                GameManager.Instance.EngineInit(this);
            }
            else if (GameManager.gameData.gameType == eGameType.TOURNAMENTS)
            {
                scoreFrame = new TournamentScore();
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
                GameManager.Instance.EngineInit(this);
            }
            else if (GameManager.gameData.gameType == eGameType.MATCH)
            {
                scoreFrame = new BridgeMatchScore( GameManager.gameData );
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
                GameManager.Instance.EngineInit(this);
            }
            // Runs for every mode once the score branch is done; the rotate setting is passed
            // through from the game data.
            GameManager.Instance.seatPlayers(Table, GameManager.gameData.rotate);

            // This property has no two-way flag, so the binding is one-way: changes to
            // GameManager.Instance.ShowAll flow into the window and fire OnShowAllChangedProperty.
            var binding = new Binding("ShowAll") { Source = GameManager.Instance };
            BindingOperations.SetBinding(this, ShowAllProperty, binding);

            // Only the first true mode flag takes effect. Each panel mode shows its control in
            // Viewbox_CenterMisc, hides the card table and collapses the bottom bar; Hidden keeps
            // the table's layout space. Every panel mode except the library mode also gives its
            // control to Button_SkipDeal as data context. The challenges branch is reached only
            // when the deal generator, convention practice and tournaments flags are all false.
            if (GameManager.gameData.DealGeneratorMode)
            {
                DealGenerator_Control = new DealGenerator();
                DealGenerator_Control.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF0, 0xF0, 0xF0));
                Viewbox_CenterMisc.Child = DealGenerator_Control;
                Viewbox_CenterMisc.Visibility = Visibility.Visible;
                Table.Visibility = Visibility.Hidden;
                Button_SkipDeal.DataContext = DealGenerator_Control;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed;
            }
            else if( GameManager.gameData.ConventionPracticeMode )
            {
                ConventionPractice_Control = new ConventionPractice();
                ConventionPractice_Control.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF0, 0xF0, 0xF0));
                Viewbox_CenterMisc.Child = ConventionPractice_Control;
                Viewbox_CenterMisc.Visibility = Visibility.Visible;
                Table.Visibility = Visibility.Hidden;
                Button_SkipDeal.DataContext = ConventionPractice_Control;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed;
            }
            else if (GameManager.gameData.TournamentsMode)
            {
                TournamentsList_Control = new TournamentListView();
                TournamentsList_Control.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF0, 0xF0, 0xF0));
                Viewbox_CenterMisc.Child = TournamentsList_Control;
                Viewbox_CenterMisc.Visibility = Visibility.Visible;
                Table.Visibility = Visibility.Hidden;
                Button_SkipDeal.DataContext = TournamentsList_Control;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed;
            }
            else if (GameManager.gameData.ChallengesMode)
            {
                ChallengesList_Control = new ChallengesListView();
                ChallengesList_Control.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF0, 0xF0, 0xF0));
                Viewbox_CenterMisc.Child = ChallengesList_Control;
                Viewbox_CenterMisc.Visibility = Visibility.Visible;
                Table.Visibility = Visibility.Hidden;
                Button_SkipDeal.DataContext = ChallengesList_Control;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed ;
            }
            else if (GameManager.gameData.LibraryMode )
            {
                MyDealsLis_Control = new MyDealsList();
                MyDealsLis_Control.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF0, 0xF0, 0xF0));
                Viewbox_CenterMisc.Child = MyDealsLis_Control;
                Viewbox_CenterMisc.Visibility = Visibility.Visible;
                Table.Visibility = Visibility.Hidden;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed;
            }
            else if (GameManager.gameData.BridgeMatchMode )
            {
                MyBridgeMatches_Control = new MyBridgeMatches();
                MyBridgeMatches_Control.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF0, 0xF0, 0xF0));
                Viewbox_CenterMisc.Child = MyBridgeMatches_Control;
                Viewbox_CenterMisc.Visibility = Visibility.Visible;
                Table.Visibility = Visibility.Hidden;
                Button_SkipDeal.DataContext = MyBridgeMatches_Control;
                TableWindow.BottomBar.Visibility = Visibility.Collapsed;
            }
            else if (!GameManager.gameData.OnlinePlaySlaveMode)
            {
                // Reached only outside online slave mode. The deal picker is shown for offline
                // play and for a master whose table has IsPr set; otherwise it keeps its XAML
                // visibility.
                if (!GameManager.gameData.OnlinePlayMasterMode || GameManager.gameData.onlineTable.IsPr)
                    Table.SelectDeal.Visibility = Visibility.Visible;
            }
            else if (GameManager.gameData.OnlineBridgeMode )
            {
                // Reached only in slave mode with the online bridge flag set, because the branch
                // above takes every non-slave case. Replay is Hidden rather than Collapsed, so it
                // keeps its place in the layout.
                if(GameManager.gameData.OnlinePlayMasterMode && GameManager.gameData.onlineTable.IsPr )
                {
                    Button_SkipDeal.Visibility = Visibility.Visible ;
                    Button_Replay.Visibility = Visibility.Visible ;

                }
                else
                {
                    Button_SkipDeal.Visibility = Visibility.Collapsed;
                    Button_Replay.Visibility = Visibility.Hidden ;
                }
            }

            // Control which UI elements to present
            if( GameManager.gameData.OnlinePlaySlaveMode )
            {
                // Slave mode hides the forward button and the evaluation and par tabs, and shows
                // chat and buddies. Other modes show the evaluation and par tabs and collapse chat
                // and buddies, so the buddies tab that the hand click handlers switch to is shown
                // only in slave mode.
                Button_Forward.Visibility = Visibility.Hidden;
                TabItem_Evaluation.Visibility = Visibility.Collapsed ;
                TabItem_ParContract.Visibility = Visibility.Collapsed ;
                ChatGrid.Visibility = Visibility.Visible;
                ChatTab.Visibility = Visibility.Visible;
                BuddiesTab.Visibility = Visibility.Visible;
            }
            else
            {
                TabItem_Evaluation.Visibility = Visibility.Visible ;
                TabItem_ParContract.Visibility = Visibility.Visible ;
                ChatTab.Visibility = Visibility.Collapsed;
                ChatGrid.Visibility = Visibility.Collapsed ;
                BuddiesTab.Visibility = Visibility.Collapsed;
            }

            // Setup who holds the best hand comboboxes
            if( GameManager.gameData.PlayBridgeMode )
            {
                // The best-hand and dealer combo boxes bind to GameManager.Instance only in
                // play-bridge mode; in other modes the panel keeps its XAML visibility.
                BestHandPanel.Visibility = Visibility.Visible;
                ComboBox_BestHand.DataContext = GameManager.Instance;
                ComboBox_Dealer.DataContext = GameManager.Instance;
            }

            // Setup who you are playing for: North or South
            ComboBox_PlayFor.DataContext = GameManager.gameData ;

            // Connect the send command to the Send Message button and the ChatBox
            _sendCommand = new RelayCommand(SendCommandExecute);
            SendMessageButton.Command = _sendCommand;
            // Return with no modifier in ChatBox runs the same command as the Send button.
            var binding1 = new KeyBinding(_sendCommand, Key.Return, ModifierKeys.None);
            ChatBox.InputBindings.Add(binding1);


            // connect up the mouse events for the hands
            Table.leftHandController.MouseUp += leftHandController_MouseUp;
            // These are wired in every mode, but each handler returns at once outside slave mode.
            Table.topHandController.MouseUp += topHandController_MouseUp;
            Table.rightHandController.MouseUp += rightHandController_MouseUp;
            Table.bottomHandController.MouseUp += bottomHandController_MouseUp;
        }

        /// <summary>
        /// Setting this stores the choice in the shared settings and sets ResetEngine.
        /// ActionSettings reads that flag to reload the engine and deal after the settings dialog
        /// is confirmed.
        /// </summary>
        public int WhoHasBestHand
        {
            get { return SettingsSingletonModel.Instance.WhoHasBestHand; }
            set
            {
                SettingsSingletonModel.Instance.WhoHasBestHand = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
            }
        }

        void leftHandController_MouseUp(MouseButtonEventArgs obj)
        {
            // In slave mode, clicking a hand selects that hand's seat in the buddy list and
            // switches InfoView to the buddies tab; the other three handlers do the same for their
            // own hands.
            if (!GameManager.gameData.OnlinePlaySlaveMode)
                return;
            BuddyControl.Model.SelectedSeat = Table.leftHandController.Seat;
            InfoView.SelectedItem = BuddiesTab;
        }

        void topHandController_MouseUp(MouseButtonEventArgs obj)
        {
            if (!GameManager.gameData.OnlinePlaySlaveMode)
                return;
            BuddyControl.Model.SelectedSeat = Table.topHandController.Seat;
            InfoView.SelectedItem = BuddiesTab;
        }

        void rightHandController_MouseUp(MouseButtonEventArgs obj)
        {
            if (!GameManager.gameData.OnlinePlaySlaveMode)
                return;
            BuddyControl.Model.SelectedSeat = Table.rightHandController.Seat;
            InfoView.SelectedItem = BuddiesTab;
        }

        void bottomHandController_MouseUp(MouseButtonEventArgs obj)
        {
            if (!GameManager.gameData.OnlinePlaySlaveMode)
                return;
            BuddyControl.Model.SelectedSeat = Table.bottomHandController.Seat;
            InfoView.SelectedItem = BuddiesTab;
        }

        private void SendCommandExecute()
        {
            SendMessage();
        }

        private void SendMessage()
        {
            // Check if the ChatBox is empty.. while the button might be disabled,
            // it just means that someone is trying to submit an empty string or just spaces
            // via the button enter
            if (!string.IsNullOrEmpty(ChatBox.Text))
            {
                SendMessage(ChatBox.Text);
                // After sending, the box is cleared and refocused so the next message can be typed
                // and sent with Return right away.
                ChatBox.Text = string.Empty;
                ChatBox.Focus();
            }
        }

        private void SendMessage(string message)
        {
            // Nothing is added to ChatControl here; the local copy appears only when the
            // PublicMessage event delivers it to OnPublicMessage.
            NetworkCommunicator.Instance.SendPublicMessage(message);
        }

        public void LogMessage(string userName, string message)
        {
            ChatControl.AddMessage(userName, message);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Closing the table of an online game leaves that table on the server.
            if (GameManager.gameData.OnlineBridgeMode)
                NetworkCommunicator.Instance.LeaveRoom();
            // Disposes the shared game manager and removes the chat handler, so the communicator
            // singleton no longer calls into the closed window.
            GameManager.Instance.Dispose();
            NetworkCommunicator.Instance.PublicMessage -= OnPublicMessage;
            // remember the window positions
            if( WindowState != WindowState.Minimized )
            {
                // Skipped while minimized, so the previously saved bounds and state are kept.
                // BridgeTableWindow_OnInitialized reads these values back the next time the window
                // opens.
                Settings1.Default.BridgeTableWindowWidth = Width;
                Settings1.Default.BridgeTableWindowLeft = Left;
                Settings1.Default.BridgeTableWindowTop = Top;
                Settings1.Default.BridgeTableWindowHeight = Height;
                Settings1.Default.BridgeTableWindowState  = WindowState ;
                Settings1.Default.Save();
            }
        }

        public void SetDuplicateReplay(bool enabled)
        {
            // Passing true enables hint, undo, claim and forward. LoadNextDeal, ReplayDeal and
            // PickNewDeal all pass true before a deal starts, so a disabled state lasts only until
            // the next deal.
            Button_Hint.IsEnabled = enabled;
            Button_Undo.IsEnabled = enabled;
            ButtonClaim.IsEnabled = enabled;
            Button_Forward.IsEnabled = enabled;
        }

        private void NewWindowAsDialog(object sender, RoutedEventArgs e)
        {
            // Opens an empty modal window owned by this one; ShowDialog blocks until that window
            // closes.
            var window = new System.Windows.Window {Owner = this};
            window.ShowDialog();
        }

        public void loadScoreFrame()
        {
            // Rebuilds the score page for rubber, Chicago and duplicate games only; other game
            // types keep the current scoreFrame. Unlike the constructor, this does not call
            // EngineInit.
            if (GameManager.gameData.gameType == eGameType.RUBBER
                  || GameManager.gameData.gameType == eGameType.CHICAGO)
            {
                scoreFrame = new RubberScore();
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
            }
            else if (GameManager.gameData.gameType == eGameType.DUPLICATE)
            {
                scoreFrame = new DuplicateScore();
                ScoreFrame.NavigationService.Content = scoreFrame; // this has to be done AFTER InitializeComponent
            }
        }

        ///////////////////////////////
        /// Event Handlers
        //////////////////////////////
        public bool ShowAll
        {
            get { return (bool)GetValue(ShowAllProperty); }
            set { SetValue(ShowAllProperty, value); }
        }

        private static void OnShowAllChangedProperty(
            DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered with BridgeTableWindow as its
            // owner. True shows the "HideAll" string and false shows "ShowAll".
            var window = (BridgeTableWindow) source;
            if ((bool) e.NewValue)
            {
                window.Button_ShowAll.Content = BBStrings.GetString("HideAll");
            }
            else
            {
                window.Button_ShowAll.Content = BBStrings.GetString("ShowAll");
            }
        }

        private void ShowAllAction(object sender, RoutedEventArgs e)
        {
            // In online slave mode the toggle works only when practice mode is on; otherwise the
            // click does nothing. The new value reaches this window's ShowAll through the binding,
            // which relabels the button.
            if (GameManager.gameData.OnlinePlaySlaveMode )
                if( GameManager.gameData.OnlinePlaySlaveMode && !GameManager.gameData.OnlinePlayPracticeMode )
                    return;
            GameManager.Instance.ShowAll = !GameManager.Instance.ShowAll;
        }

        public void LoadNextDeal(object sender, RoutedEventArgs e)
        {
             // Re-enables the play buttons first, even when the checks below return early.
             SetDuplicateReplay(true);   
            if (GameManager.gameData.DealGeneratorMode || GameManager.gameData.ConventionPracticeMode)
            {
                // checks to prevent crashing
                if (DealGeneratorResults.Results.Items.Count == 0)
                    return;

                // In demo mode, advancing stops once the selection is past index 1, so demo users
                // reach at most index 2.
                if (SettingsSingletonModel.Instance.DemoMode &&
                    DealGeneratorResults.Results.SelectedIndex > 1)
                {
                    return;
                }

                // With 5 results and index 4 selected, 4 + 1 equals 5, so a fresh deal is picked.
                // At index 1, the selection moves to index 2 and that result's DealNumber becomes
                // the current deal before startGame(false). With no selection (index -1), the
                // first result is loaded.
                if (DealGeneratorResults.Results.SelectedIndex + 1 == DealGeneratorResults.Results.Items.Count)
                {
                    GameManager.Instance.pickNewDeal();
                }
                else
                {
                    DealGeneratorResults.Results.CurrentItem = DealGeneratorResults.Results.Items[DealGeneratorResults.Results.SelectedIndex + 1];
                    DealGeneratorResults.Results.SelectedIndex += 1;
                        GameManager.gameData.dealnumber = ((DGResult)DealGeneratorResults.Results.CurrentItem).DealNumber;
                        GameManager.Instance.startGame(false);
                }
            }
            else
            {
                // Other modes always call startGame(true), while replay and list navigation pass
                // false.
                GameManager.Instance.startGame(true);
            }
        }

        private void ReplayDeal(object sender, RoutedEventArgs e)
        {
             SetDuplicateReplay(true);
            // Restarts the current deal with startGame(false), the same call LoadNextDeal makes
            // after setting a new deal number.
            GameManager.Instance.startGame(false);   
            }

        private void Claim(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.MakeAClaim();
        }

        private void ShowHint(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.showHint();
        }

        private void Undo(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.Undo();
        }        

        private void TableWindow_LocationChanged(object sender, EventArgs e)
        {

        }

        private void PickNewDeal(object sender, RoutedEventArgs e)
        {
             SetDuplicateReplay(true);
            GameManager.Instance.pickNewDeal();   
            }

        private void ActionSettings(object sender, RoutedEventArgs e)
        {
            var dialog = new SettingsWindow
            {
                Owner = this,
                DataContext = new SettingsViewModel()
            };

            var dialogResult = dialog.ShowDialog();
            // ShowDialog returns a nullable bool. The engine and deal reload only on a true result
            // with ResetEngine set, for example by the WhoHasBestHand setter. The flag is then
            // cleared in every case, so a cancelled dialog does not carry it into the next one.
            if (dialogResult != null && (dialogResult.Value && SettingsSingletonModel.Instance.ResetEngine))
            {
                GameManager.Instance.ReloadEngineAndDeal();
            }
            SettingsSingletonModel.Instance.ResetEngine = false;
        }

        private void BridgeTableWindow_OnInitialized(object sender, EventArgs e)
        {
            // Restores the values that OnClosing saves.
            Width = Settings1.Default.BridgeTableWindowWidth;
            Left = Settings1.Default.BridgeTableWindowLeft;
            Top = Settings1.Default.BridgeTableWindowTop;
            Height = Settings1.Default.BridgeTableWindowHeight;
            WindowState = Settings1.Default.BridgeTableWindowState;
        }

        ///////////////////////////////
        /// Touch Event Handlers
        //////////////////////////////

        private void ActionSettings(object sender, TouchEventArgs e)
        {
            // TouchEventArgs derives from RoutedEventArgs, so the touch path reuses the mouse
            // handler.
            ActionSettings(sender, (RoutedEventArgs) e);
        }

        #region Button Handlers

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_SaveDeal_Click(object sender, RoutedEventArgs e)
        {
            if (SettingsSingletonModel.Instance.DemoMode)
            {
                // Demo mode shows a notice instead of saving the deal.
                var new_popup = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoSaveDeal"), null, null, BBStrings.GetString("OK"), null, default(Point));
                new_popup.ShowDialog();
            }
            else
            {
                var mydeals = FileHelper.getMyDeals();
                GameManager.Instance.SaveDeal();
            }
        }        

        #endregion
        
        #region Handlers for Info TabItems

        private void InfoView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (InfoView.SelectedIndex == 3)
            {
                // When the game manager refuses to start the par contract, the selection returns
                // to the tab that was just left, taken from RemovedItems.
                if (!GameManager.Instance.Request_ParContract_start())
                {
                    InfoView.SelectedItem = e.RemovedItems[0];
                }
            }
        }

        #endregion Handlers for Info TabItems

        private void Forward(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.OneStepForward();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // figure out which page we are on
            if (Viewbox_CenterMisc.Visibility == Visibility.Visible)
            {
                // Picks a help page from the control filling the center panel. The bridge matches
                // control and any other child fall through to Playing.html, as does the table view
                // when the panel is not visible.
                if (Viewbox_CenterMisc.Child == DealGenerator_Control)
                    WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("DealGenerator.html")));
                else if (Viewbox_CenterMisc.Child == ChallengesList_Control)
                    WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("Challenges.html")));
                else if (Viewbox_CenterMisc.Child == TournamentsList_Control)
                    WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("Tournaments.html")));
                else if (Viewbox_CenterMisc.Child == ConventionPractice_Control)
                    WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("ConventionCardPractice.html")));
                else if (Viewbox_CenterMisc.Child == MyDealsLis_Control)
                    WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("MyDeals.html")));
                else
                    WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("Playing.html")));
            }
            else
                WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("Playing.html")));
        }

        private void Viewbox_CenterMisc_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // RotateHand is shown only while the center panel is visible, and any exception
                // from this update is swallowed.
                if ((bool) e.NewValue)
                    RotateHand.Visibility = Visibility.Visible;
                else
                    RotateHand.Visibility = Visibility.Collapsed;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void Button_Expand_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the extra panel between visible and collapsed.
            if (ExtraPanel.Visibility == Visibility.Visible)
                ExtraPanel.Visibility = Visibility.Collapsed;
            else
                ExtraPanel.Visibility = Visibility.Visible;
        }   
    }
}
