/*
 * Keeps a lobby list of bridge tables in step with server room events and lets the user narrow,
 * search and join it. Event handlers from NetworkCommunicator hand their work to the application
 * dispatcher with BeginInvoke, and that work then rebuilds or patches AllTables.
 * TablesFilteredByName narrows AllTables by the typed name, and Tables applies one of four mode
 * filters on top of that result. Subscribe runs in the constructor and Unsubscribe runs on quit,
 * so the two must stay paired. A comparer at the end orders users by blocked state, then online
 * state, then name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Sfs2X.Entities;
using System.Collections.ObjectModel;
using BridgeBaron.Enum;
using BridgeBaron.Commands;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Network;
using Sfs2X.Core;
using BridgeBaron.Types;
using BridgeBaron.Network.DataTypes;

namespace BridgeBaron.ViewModels
{
    /// <summary>
    /// Lobby view model. It also receives the OK or Cancel result of the invitation dialogs it
    /// opens, because it passes itself to MessagePopper.
    /// </summary>
    public class TableListViewModel : ViewModelBase, iMessagePopper
    {
        /// <summary>
        /// Master list of tables. Server events update it, and LoadTables replaces its contents.
        /// </summary>
        public ObservableCollection<Table> AllTables { get; private set; }
        /// <summary>
        /// AllTables narrowed by TableNameFilterText. Its predicate reads the text when it runs, so
        /// it must be refiltered after the text or the source changes.
        /// </summary>
        public FilteredObservableCollection<Table> TablesFilteredByName { get; private set; }
        /// <summary>
        /// Second stage on top of the name filter. Its Filter is swapped by the four mode commands.
        /// </summary>
        public FilteredObservableCollection<Table> Tables { get; private set; }

        private readonly UserInfo _userInfo;

        private PlayerProfileViewModel _playerProfile;
        private Func<bool> _showPlayerProfile;

        private readonly RelayCommand _allTablesCommand;
        private readonly RelayCommand _availableSeatsCommand;
        private readonly RelayCommand _cancelCommand;
        private readonly RelayCommand _nearMeCommand;
        private readonly RelayCommand _tablesOfMyBuddiesCommand;

        private bool _isAllTables;
        private bool _isAvailableSeats;
        private bool _isNearMe;
        private bool _isTablesOfMyBuddies;
        private Table _selectedItemTablesCollection;
        private string _tableNameFilterText;

        /// <summary>
        /// This flag and the next three record which mode filter is active for binding. Only the
        /// mode commands set them, always all four together, with exactly one set to true.
        /// </summary>
        public bool IsAllTables
        {
            get { return _isAllTables; }
            set
            {
                if (_isAllTables == value) return;
                _isAllTables = value; NotifyPropertChanged("IsAllTables");
            }
        }

        public bool IsTablesOfMyBuddies
        {
            get { return _isTablesOfMyBuddies; }
            set
            {
                if (_isTablesOfMyBuddies == value) return;
                _isTablesOfMyBuddies = value; NotifyPropertChanged("IsTablesOfMyBuddies");
            }
        }
        public bool IsNearMe
        {
            get { return _isNearMe; }
            set
            {
                if (_isNearMe == value) return;
                _isNearMe = value; NotifyPropertChanged("IsNearMe");
            }
        }
        public bool IsAvailableSeats
        {
            get { return _isAvailableSeats; }
            set
            {
                if (_isAvailableSeats == value) return;
                _isAvailableSeats = value; NotifyPropertChanged("IsAvailableSeats");
            }
        }
        public string TableNameFilterText
        {
            get { return _tableNameFilterText; }
            set
            {
                // The list is refiltered before the change is announced, so bindings that react to
                // the notification already see the filtered list.
                if (_tableNameFilterText == value) return;
                _tableNameFilterText = value;
                OnSearchTableName();
                NotifyPropertChanged("TableNameFilterText");
            }
        }

        public Table SelectedItemTablesCollection
        {
            get { return _selectedItemTablesCollection; }
            set { if (value != _selectedItemTablesCollection) { _selectedItemTablesCollection = value; NotifyPropertChanged("SelectedItemTablesCollection"); } }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand; }
        }

        public RelayCommand NearMeCommand
        {
            get { return _nearMeCommand; }
        }

        public RelayCommand AvailableSeatsCommand
        {
            get { return _availableSeatsCommand; }
        }

        public RelayCommand TablesOfMyBuddiesCommand
        {
            get { return _tablesOfMyBuddiesCommand; }
        }

        public RelayCommand AllTablesCommand
        {
            get { return _allTablesCommand; }
        }

        public event Action OnClosed;
        public ICommand GoToBuddies { get; private set; }
        public ICommand JoinSouth { get; private set; }
        public ICommand JoinWest { get; private set; }
        public ICommand JoinEast { get; private set; }
        public ICommand JoinNorth { get; private set; }
        public ICommand QuitCommand { get; private set; }

        public TableListViewModel()
        {
            AllTables = new ObservableCollection<Table>();
            // An empty or whitespace text lets every table through; otherwise the match is a
            // case-insensitive substring, so "oak" matches "Big OAK table".
            TablesFilteredByName = new FilteredObservableCollection<Table>(
                AllTables, it => string.IsNullOrWhiteSpace(TableNameFilterText) ||
                                it.TableName.IndexOf(TableNameFilterText, StringComparison.OrdinalIgnoreCase) > -1);
            // Created without a predicate; AvailableSeatsCommandExecute at the end of the
            // constructor assigns the first one.
            Tables = new FilteredObservableCollection<Table>(TablesFilteredByName);


            _userInfo = UserInfo.Instance;
            _cancelCommand = new RelayCommand(CancelCommandCommandExecute);
            JoinNorth = new RelayCommand<Table>(JoinNorthCommand);
            JoinSouth = new RelayCommand<Table>(JoinSouthCommand);
            JoinWest = new RelayCommand<Table>(JoinWestCommand);
            JoinEast = new RelayCommand<Table>(JoinEastCommand);
            _nearMeCommand = new RelayCommand(NearMeCommandExecute);
            _allTablesCommand = new RelayCommand(AllTablesCommandExecute);
            _tablesOfMyBuddiesCommand = new RelayCommand(TablesOfMyBuddiesCommandExecute);
            _availableSeatsCommand = new RelayCommand(AvailableSeatsCommandExecute);
            GoToBuddies = new RelayCommand(GoToBuddiesCommand);
            QuitCommand = new RelayCommand(QuitCommandExecute);

            // Handlers are attached before the default mode is chosen; available seats is the mode
            // the lobby opens with.
            Subscribe();
            AvailableSeatsCommandExecute();
        }

        public void LoadTables()
        {
            // Replaces the whole list with one Table per room the communicator currently reports.
            AllTables.Clear();
            foreach (Room r in NetworkCommunicator.Instance.GetCurrentRooms())
                AllTables.Add(new Table(r));
        }

        public PlayerProfileViewModel GetPlayerProfile()
        {
            // One profile view model is reused until it is disposed. Each new one is tied to this
            // object's Close so that closing here also closes the profile.
            if (_playerProfile == null || _playerProfile.IsDisposed)
            {
                _playerProfile = new PlayerProfileViewModel();
                Close += _playerProfile.RaiseClose;
            }

            return _playerProfile;
        }

        public void FindPlayer(string playerName)
        {
            GetPlayerProfile();
            // The order matters: switch the profile to all players, set the name and run the
            // search, then apply the same name as a filter, and only then open the window.
            _playerProfile.ShowAllPlayersCommand.Execute(null);
            _playerProfile.SearchName = playerName;
            _playerProfile.FindPlayerCommand.Execute(null);
            _playerProfile.FilterText = playerName;
            GoToBuddies.Execute(null);
        }
        public void OpenPlayerProfile()
        {
            GetPlayerProfile();
            // Each call opens a new window bound to the shared profile. The profile's Close event
            // closes that window, and the stored Activate delegate brings it to the front.
            PlayerProfileView spv = new PlayerProfileView();
            _playerProfile.Close += spv.Close;
            spv.DataContext = _playerProfile;
            _showPlayerProfile = spv.Activate;
            spv.Show();
            _showPlayerProfile();
        }

        void OnSearchTableName()
        {
            TablesFilteredByName.Refilter();
        }

        void RoomJoined(JoinRoomMessage message)
        {
            // Network callbacks only queue work here; the join is handled later on the dispatcher
            // thread, where windows and game state are touched.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() => OnRoomJoined(message))
            );
        }

        private void OnRoomJoined(JoinRoomMessage message)
        {
            // Admin popups stop while the user sits at a table. RoomGroupSubscribe attaches the
            // handler again.
            NetworkCommunicator.Instance.AdminMessage -= this.AdminMessage;
            bool create = false;
            // The first join creates the game data and opens a table window. Later joins reset the
            // existing data with the new table and only reseat the players.
            if (GameManager.gameData == null)
            {
                create = true;
                GameManager.gameData = new GameData(message.table);
            }
            else
            {
                GameManager.gameData.Reset(message.table);
            }

            GameManager.gameData.OnlinePlaySlaveMode = true;
            GameManager.gameData.OnlinePlayMasterMode = message.Master;
            // Hands are rotated by the seat the server reports for this join, and the resulting
            // rotation is passed to seatPlayers on rejoin.
            GameManager.gameData.rotateHands(message.AtSeat);
            if (create)
            {
                BridgeTableWindow window = new BridgeTableWindow(GetPlayerProfile());
                window.Show();
                window.Activate();
            }
            else
            {
                GameManager.Instance.seatPlayers(null, GameManager.gameData.rotate);
            }
        }

        void RoomAdded(RoomAddedMessage message)
        {
            // The new room is appended on the dispatcher and the name filter rerun, so the
            // filtered views include it.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                    {
                        AllTables.Add(new Table(message.Room));
                        TablesFilteredByName.Refilter();
                    })
            );
        }
        void OnRoomVariableChange(BaseEvent obj)
        {
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() => OnRoomVariableChanged(obj))
            );
        }

        private void OnRoomVariableChanged(BaseEvent obj)
        {
            // An update replaces the table: any entry with the same room Id is removed and a new
            // Table built from the updated room is appended. The table therefore moves to the end
            // of the list.
            Room room = obj.Params["room"] as Room;
            if (room != null && AllTables.Any(it => it.SfsRoom.Id == room.Id))
            {
                Table newTable = AllTables.First(it => it.SfsRoom.Id == room.Id);
                AllTables.Remove(newTable);
            }
            AllTables.Add(new Table(room));
            TablesFilteredByName.Refilter();
        }

        void RoomGroupSubscribe(List<Room> list)
        {
            // The admin handler is attached here before the dispatcher work runs, while the
            // rebuild of AllTables itself is queued.
            NetworkCommunicator.Instance.AdminMessage += this.AdminMessage;

            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                    {
                        // The room group subscription delivers the full room set, so the list is
                        // rebuilt from scratch rather than merged.
                        AllTables.Clear();
                        foreach (Room r in list)
                            AllTables.Add(new Table(r));
                        TablesFilteredByName.Refilter();
                    })
            );
        }

        void OnRoomDeleted(RoomAddedMessage message)
        {
            Application.Current.Dispatcher.BeginInvoke(
               new Action(() =>
               {
                   // A deletion for a room that is not listed does nothing, which also keeps First
                   // from throwing when no entry matches.
                   if (AllTables.All(it => it.SfsRoom.Id != message.Room.Id)) return;
                   Table table = AllTables.First(it => it.SfsRoom.Id == message.Room.Id);
                   AllTables.Remove(table);
                   TablesFilteredByName.Refilter();
               })
           );
        }

        public void CreateTableFromModel(CreateTableViewModel model)
        {
            // Only sends the create request. The resulting room reaches the list later through
            // RoomAdded.
            NetworkCommunicator.Instance.CreateRoom(model);
        }

        void InvitationArrived(SFSInvitationMessage message)
        {
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() => OnInvitationArrived(message))
            );
        }

        private void OnInvitationArrived(SFSInvitationMessage message)
        {
            // This object is passed as the callback, and the invitation is stored in mParams so
            // that MessageClosedWithOK can read it back.
            MessagePopper popper = new MessagePopper(ecMessageTags.INVITATION_ARRIVED
                , BBStrings.GetString("invt_arrived_t")
                , string.Format(BBStrings.GetString("invt_arrived_m_o"), message.name)
                , BBStrings.GetString("Accept")
                , BBStrings.GetString("Decline")
                , null
                , this
                );
            popper.mParams.Add("invitation", message);
            popper.ShowDialog();
        }

        bool FilterByNearMe(Table table)
        {
            // A substring test: any table whose IP text contains the user's public IP counts as
            // near.
            return table.TableIp.Contains(_userInfo.MyPublicIp);
        }
        bool FilterByAllTable(Table table)
        {
            return true;
        }
        bool FilterByAvailableTable(Table table)
        {
            // Any zero among Esa, Ssa, Wsa and Nsa admits the table when one of the Is flags is
            // set or any seat is held by "bot". Without a zero, a 2 in any of the four values
            // allows the same test, but only when the owner is in the buddy list. Every other
            // table is excluded. For example, Esa=2 with the rest 1 and an owner who is not a
            // buddy gives false.
            if (table.Esa == 0 || table.Ssa == 0 || table.Wsa == 0 || table.Nsa == 0)
                return table.IsEsa || table.IsSsa || table.IsWsa || table.IsNsa || table.SouthPlayerName == "bot" || table.NorthPlayerName == "bot" || table.WestPlayerName == "bot" || table.EastPlayerName == "bot";
            if ((table.Esa == 2 || table.Ssa == 2 || table.Wsa == 2 || table.Nsa == 2) && _userInfo.BuddyList.Any(it => it.Id == table.OwnerId))
            {
                return table.IsEsa || table.IsSsa || table.IsWsa || table.IsNsa || table.SouthPlayerName == "bot" || table.NorthPlayerName == "bot" || table.WestPlayerName == "bot" || table.EastPlayerName == "bot";
            }
            return false;
        }
        bool FilterByBuddy(Table table)
        {
            // Buddies are matched by name, not Id, against the four seat player names. An empty
            // buddy list excludes every table.
            return _userInfo.BuddyList.Select(it => it.Name)
                .Any(name => name == table.NorthPlayerName
                          || name == table.WestPlayerName
                          || name == table.SouthPlayerName
                          || name == table.EastPlayerName);
        }

        private void JoinTable(Table table, int seatId)
        {
            // Seat ids used by the join commands: North 0, East 1, South 2, West 3.
            NetworkCommunicator.Instance.JoinRoom(table.SfsRoom.Id, seatId);
        }

        void QuitCommandExecute()
        {
            // Handlers are detached, and any profile closed, before listeners of OnClosed run.
            Unsubscribe();
            if (OnClosed != null)
                OnClosed();
        }

        void GoToBuddiesCommand()
        {
            OpenPlayerProfile();
        }

        void JoinSouthCommand(Table table)
        {
            JoinTable(table, 2);
        }

        void JoinWestCommand(Table table)
        {
            JoinTable(table, 3);
        }

        void JoinEastCommand(Table table)
        {
            JoinTable(table, 1);
        }

        void JoinNorthCommand(Table table)
        {
            JoinTable(table, 0);
        }

        /// <summary>
        /// Each mode command sets the four flags, then replaces the second-stage filter. The name
        /// filter is left unchanged.
        /// </summary>
        void AvailableSeatsCommandExecute()
        {
            IsAllTables = false;
            IsAvailableSeats = true;
            IsTablesOfMyBuddies = false;
            IsNearMe = false;
            Tables.Filter = FilterByAvailableTable;
        }

        void TablesOfMyBuddiesCommandExecute()
        {
            IsAllTables = false;
            IsAvailableSeats = false;
            IsTablesOfMyBuddies = true;
            IsNearMe = false;
            Tables.Filter = FilterByBuddy;
        }

        void AllTablesCommandExecute()
        {
            IsAllTables = true;
            IsAvailableSeats = false;
            IsTablesOfMyBuddies = false;
            IsNearMe = false;
            Tables.Filter = FilterByAllTable;
        }

        void NearMeCommandExecute()
        {
            IsAllTables = false;
            IsAvailableSeats = false;
            IsTablesOfMyBuddies = false;
            IsNearMe = true;
            Tables.Filter = FilterByNearMe;
        }

        void CancelCommandCommandExecute()
        {
            // Assigning through the property, not the field, makes the setter refilter the list.
            TableNameFilterText = string.Empty;
        }

        void Subscribe()
        {
            NetworkCommunicator.Instance.RoomJoined += RoomJoined;
            NetworkCommunicator.Instance.RoomAdded += RoomAdded;
            NetworkCommunicator.Instance.RoomGroupSubscribe += RoomGroupSubscribe;
            NetworkCommunicator.Instance.RoomDeleted += OnRoomDeleted;
            NetworkCommunicator.Instance.RoomVariableChange += OnRoomVariableChange;
            NetworkCommunicator.Instance.Invitation += InvitationArrived;
            NetworkCommunicator.Instance.AdminMessage += this.AdminMessage;
        }

        /// <summary>
        /// Mirrors Subscribe handler for handler, and also closes the shared profile if one exists.
        /// </summary>
        protected override void Unsubscribe()
        {
            NetworkCommunicator.Instance.RoomJoined -= RoomJoined;
            NetworkCommunicator.Instance.RoomAdded -= RoomAdded;
            NetworkCommunicator.Instance.RoomGroupSubscribe -= RoomGroupSubscribe;
            NetworkCommunicator.Instance.RoomDeleted -= OnRoomDeleted;
            NetworkCommunicator.Instance.RoomVariableChange -= OnRoomVariableChange;
            NetworkCommunicator.Instance.Invitation -= InvitationArrived;
            NetworkCommunicator.Instance.AdminMessage -= this.AdminMessage;
            if (_playerProfile != null)
                _playerProfile.RaiseClose();
        }

        void AdminMessage(SFSAdminMessage message)
        {
            try
            {
                // Id 200 with empty text shows the localized join-blocked message. Any other id
                // shows its text, or the id itself when there is no text. Any exception thrown
                // while showing the message is reported in a box of its own.
                switch (message.messageID)
                {
                    case 200:
                        {
                            if (message.message != null && message.message.Length > 0)
                            {
                                MessageBox.Show("Admin message: \n" + message.message);
                            }
                            else
                            {
                                MessageBox.Show(BBStrings.GetString("joinblocked"));
                            }
                        }
                        break;
                    default:
                            if (message.message != null && message.message.Length > 0)
                            {
                                MessageBox.Show("Admin message: \n" + message.message);
                            }
                            else
                                MessageBox.Show("Admin message: \n" + message.messageID);
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Admin message processing:  " + e.Message);
            }
        }


        public virtual void MessageClosedWithOK(MessagePopper message)
        {
            switch (message.mid)
            {
                // On Accept, the room is joined with the room id, seat id and invitation id
                // carried by the stored invitation message.
                case ecMessageTags.INVITATION_ARRIVED:
                    {
                        SFSInvitationMessage minvitation = (SFSInvitationMessage)message.mParams["invitation"];
                        NetworkCommunicator.Instance.JoinRoom(minvitation.rid, minvitation.sid, minvitation.invitation.Id);
                    }
                    break;
            }
        }

        public virtual void MessageClosedWithCancel(MessagePopper message)
        {
            switch (message.mid)
            {
                // Decline needs no action: the dialog simply closes.
                case ecMessageTags.INVITATION_ARRIVED:
                    break;
            }
        }
    }

    /// <summary>
    /// Orders users with unblocked users first, then online before offline within each group, then
    /// by name ignoring case. For example, an online "bob" sorts before an offline "Al", and a
    /// blocked online user sorts after both.
    /// </summary>
    public class UserSortComparer : IComparer<UserViewModel>
    {
        public int Compare(UserViewModel x, UserViewModel y)
        {
            if (x.IsBlocked && !y.IsBlocked)
                return 1;
            if (!x.IsBlocked && y.IsBlocked)
                return -1;

            if (x.IsOnline && !y.IsOnline)
                return -1;
            if (!x.IsOnline && y.IsOnline)
                return 1;

            return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
