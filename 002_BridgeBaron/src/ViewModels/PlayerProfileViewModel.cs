/*
 * Backs a player list screen that shows either the local user's buddies or all other known
 * players, narrowed by a name fragment. The constructor takes a snapshot of users from
 * NetworkCommunicator, subscribes to its user, buddy and message events, switches to the buddy
 * view and loads the buddy list. Network callbacks go through Dispatch and then rebuild, or raise
 * notifications on, the AllPlayers and MyBuddies collections. Sort and Search each build a fresh
 * filtered wrapper over one of those collections and publish it as CurrentUsers. Commands act on
 * SelectedUser and send buddy, invitation, boot and private-message requests through
 * NetworkCommunicator, and Unsubscribe detaches the same ten handlers that Subscribe attaches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;

using BridgeBaron.Commands;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Network;

using Sfs2X.Entities;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Requests.Buddylist;
using BridgeBaron.Types;

namespace BridgeBaron.ViewModels
{
    public class PlayerProfileViewModel : ViewModelBase
    {
        #region Bindable Properties

        /// <summary>
        /// The list view reads its items from here. Sort and Search both assign a new FilteredUsers
        /// instance to this property, and the view only switches to the new wrapper because this
        /// setter raises a change notification.
        /// </summary>
        private ObservableCollection<UserViewModel> _currentUsers;
        public ObservableCollection<UserViewModel> CurrentUsers
        {
            get { return _currentUsers; }
            set
            {
                if (_currentUsers == value)
                    return;

                _currentUsers = value;
                NotifyPropertChanged("CurrentUsers");
            }
        }

        private string _filterText;

        /// <summary>
        /// Assigning a different string re-runs Search right away, which rebuilds the filtered view
        /// and selects its first match. Assigning the same string again does nothing.
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                if (_filterText == value)
                    return;

                _filterText = value;
                NotifyPropertChanged("FilterText");
                Search(value);
            }
        }

        /// <summary>
        /// Decides which source Sort and Search wrap: true means MyBuddies and false means
        /// AllPlayers. ShowAllPlayersExecute and ShowMyBuddiesExecute keep this flag opposite to
        /// IsAllPlayers; the setters themselves do not enforce that.
        /// </summary>
        public bool IsMyBuddies
        {
            get { return _isMyBuddies; }
            set
            {
                if (_isMyBuddies == value) return;
                _isMyBuddies = value;
                NotifyPropertChanged("IsMyBuddies");
            }
        }

        public bool IsAllPlayers
        {
            get { return _isAllPlayers; }
            set
            {
                if (_isAllPlayers == value) return;
                _isAllPlayers = value;
                NotifyPropertChanged("IsAllPlayers");
            }
        }

        private string _listHeaderText;
        public string ListHeaderText
        {
            get { return _listHeaderText; }
            set
            {
                if (_listHeaderText == value)
                    return;

                _listHeaderText = value;
                NotifyPropertChanged("ListHeaderText");
            }
        }

        private UserViewModel _selectedUser;
        /// <summary>
        /// Every Can... property depends on the selection, so the setter raises all of them and
        /// asks the send-message command to re-evaluate, since its CanExecute is only a null check.
        /// </summary>
        public UserViewModel SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                // The comparison is by instance. Sort and UserListUpdated create new UserViewModel
                // objects, so selecting the same player name again still counts as a change and
                // raises notifications.
                if (object.ReferenceEquals(_selectedUser, value)) return;
                _selectedUser = value;

                NotifyPropertChanged("SelectedUser");
                NotifyPropertChanged("CanInvitePlayer");
                NotifyPropertChanged("CanBootPlayer");
                NotifyPropertChanged("CanBlockPlayer");
                NotifyPropertChanged("CanBlockAndBootPlayer");

                SendPrivateMessageCommand.RaiseCanExecuteChanged();
            }
        }

        private string _searchName;
        /// <summary>
        /// Holds the name that FindPlayerExecute searches for. The find-player UI sets it, and so
        /// does SelectedSeatChanged when the seat occupant is not in AllPlayers.
        /// </summary>
        public string SearchName
        {
            get { return _searchName; }
            set
            {
                if (object.ReferenceEquals(_searchName, value)) return;

                _searchName = value;
                NotifyPropertChanged("SearchName");
            }
        }


        private bool _isFindPlayer;
        public bool IsFindPlayer
        {
            get { return _isFindPlayer; }
            set
            {
                if (_isFindPlayer == value)
                    return;

                _isFindPlayer = value;
                NotifyPropertChanged("IsFindPlayer");
            }
        }

        private int _selectedSeat = -1;
        /// <summary>
        /// -1 means no seat is chosen. There is no equality check, so assigning the current seat
        /// again re-runs SelectedSeatChanged and all of its selection steps.
        /// </summary>
        public int SelectedSeat
        {
            get { return _selectedSeat; }
            set
            {
                _selectedSeat = value;

                NotifyPropertChanged("SelectedSeat");
                NotifyPropertChanged("CanInvitePlayer");
                SelectedSeatChanged(_selectedSeat);

            }
        }

        private string _messageText;
        public string MessageText
        {
            get { return _messageText; }
            set
            {
                if (_messageText == value)
                    return;

                _messageText = value;
                NotifyPropertChanged("MessageText");
            }
        }

        /// <summary>
        /// True only for an online selected player who is not already in the current room. For
        /// example, an online player outside the room gives true, while an offline player gives
        /// false.
        /// </summary>
        public bool CanInvitePlayer
        {
            get
            {
                return (this.SelectedUser != null) && (this.SelectedUser.IsOnline && !NetworkCommunicator.Instance.IsUserInRoom(this.SelectedUser.Name));
            }
        }

        /// <summary>
        /// Requires the selected player to be in the room and the shared game data's
        /// OnlinePlayMasterMode flag to be set.
        /// </summary>
        public bool CanBootPlayer
        {
            get
            {
                return (this.SelectedUser != null) && (NetworkCommunicator.Instance.IsUserInRoom(this.SelectedUser.Name) && GameManager.gameData.OnlinePlayMasterMode);
            }
        }

        /// <summary>
        /// CanBlockAndBootPlayer and CanBlockPlayer split the not-blocked case on CanBootPlayer, so
        /// at most one of them is true. An unblocked player in the room under master mode gives
        /// block-and-boot; the same player outside the room gives plain block.
        /// </summary>
        public bool CanBlockAndBootPlayer
        {
            get
            {
                return (this.SelectedUser != null) && !this.SelectedUser.IsBlocked && CanBootPlayer;
            }
        }

        public bool CanBlockPlayer
        {
            get
            {
                return (this.SelectedUser != null) && !this.SelectedUser.IsBlocked && !CanBootPlayer;
            }
        }

        /// <summary>
        /// Asks NetworkCommunicator whether any user occupies SelectedSeat.
        /// </summary>
        public bool IsUserAtSelectedSeat
        {
            get
            {
                return (NetworkCommunicator.Instance.GetUserBySeat(this.SelectedSeat) != null);
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Both events carry the message text paired with the other player's name. Sent carries the
        /// recipient. Recieved carries the sender, or the localized Server string when a buddy
        /// message has no buddy attached.
        /// </summary>
        public event Action<KeyValuePair<string, string>> PrivateMessageSent;
        public event Action<KeyValuePair<string, string>> PrivateMessageRecieved;

        /// <summary>
        /// Sort replaces this collection with a new instance instead of changing it in place, so an
        /// earlier reference stops seeing updates. Bind through CurrentUsers instead.
        /// </summary>
        public ObservableCollection<UserViewModel> AllPlayers { get; private set; }

        public ObservableCollection<UserViewModel> MyBuddies { get; private set; }

        /// <summary>
        /// Its Filter predicate decides which items of the source collection are visible. Each Sort
        /// or Search creates a new instance.
        /// </summary>
        public FilteredObservableCollection<UserViewModel> FilteredUsers { get; private set; }

        #endregion

        #region Commands

        public ICommand ShowAllPlayersCommand { get; private set; }
        public ICommand ShowMyBuddiesCommand { get; private set; }
        public ICommand DoneCommand { get; private set; }
        public ICommand AddBuddyCommand { get; private set; }
        public ICommand RemoveBuddyCommand { get; private set; }
        public ICommand BlockBuddyCommand { get; private set; }
        public ICommand UnblockBuddyCommand { get; private set; }
        public ICommand FindPlayerCommand { get; private set; }
        public ICommand ShowFindPlayerCommand { get; private set; }
        public ICommand InvitePlayerCommand { get; private set; }
        public ICommand BlockAndBootPlayerCommand { get; private set; }
        public ICommand BootPlayerCommand { get; private set; }
        public RelayCommand SendPrivateMessageCommand { get; private set; }

        #endregion

        #region ctor

        public PlayerProfileViewModel()
        {
            // Takes a one-time snapshot of the known users, excluding the local user. Later
            // UserListUpdated events rebuild this list.
            AllPlayers = new ObservableCollection<UserViewModel>(
                             from it in NetworkCommunicator.Instance.GetUsers()
                             where !it.IsItMe
                             select new UserViewModel(it));

            MyBuddies = new ObservableCollection<UserViewModel>();
            // Starts as an unfiltered view over the still-empty buddy list; ShowMyBuddiesExecute
            // below replaces it almost immediately.
            FilteredUsers = new FilteredObservableCollection<UserViewModel>(MyBuddies, null);

            ShowAllPlayersCommand = new RelayCommand(ShowAllPlayersExecute);
            ShowMyBuddiesCommand = new RelayCommand(ShowMyBuddiesExecute);
            DoneCommand = new RelayCommand(DoneExecute);
            AddBuddyCommand = new RelayCommand(AddBuddyExecute);
            RemoveBuddyCommand = new RelayCommand(RemoveBuddyExecute);
            BlockBuddyCommand = new RelayCommand(BlockBuddyExecute);
            UnblockBuddyCommand = new RelayCommand(UnblockBuddyExecute);
            FindPlayerCommand = new RelayCommand(FindPlayerExecute);
            ShowFindPlayerCommand = new RelayCommand(ShowFindPlayerExecute);
            InvitePlayerCommand = new RelayCommand(InvitePlayerExecute);
            BlockAndBootPlayerCommand = new RelayCommand(BlockAndBootPlayerExecute);
            BootPlayerCommand = new RelayCommand(BootPlayerExecute);
            SendPrivateMessageCommand = new RelayCommand(SendPrivateMessageExecute, SendPrivateMessageCanExecute);

            // Handlers are attached before the buddy list loads. Because they are attached to the
            // singleton's events, the singleton holds references to this instance until
            // Unsubscribe removes them.
            Subscribe();

            // Sets the buddy-view flags and runs Search with FilterText still null. Search turns
            // null into an empty string, so every buddy matches.
            ShowMyBuddiesExecute();
            // Fills MyBuddies from NetworkCommunicator's current buddy list. BuddyListInitialized
            // repeats this step when the list is reported later.
            GetBuddiesList();
        }

        /// <summary>
        /// Moves the selection to the player sitting at the given seat; an empty seat changes
        /// nothing. An occupant found in AllPlayers is selected directly; otherwise a user search
        /// is sent for that name. The view then switches to all players filtered by the occupant's
        /// name. The first CurrentUsers entry whose name matches exactly becomes selected,
        /// replacing the first partial match that Search picked.
        /// </summary>
        private void SelectedSeatChanged(int seat)
        {
            User user = NetworkCommunicator.Instance.GetUserBySeat(seat);

            bool found = false;

            if (user == null)
                return;

            foreach (UserViewModel it in AllPlayers)
            {
                if (it.Name == user.Name)
                {
                    this.SelectedUser = it;
					found = true;
                    break;
                }
            }
            if (!found)
            {
                this.SearchName = user.Name;
                this.FindPlayerExecute();
            }

            this.ShowAllPlayersExecute();
            this.FilterText = user.Name;

            foreach (UserViewModel it in CurrentUsers)
            {
                if (it.Name == user.Name)
                {
                    this.SelectedUser = it;
                    return;
                }
            }
        }
        #endregion

        #region Commands Actions

        private bool SendPrivateMessageCanExecute()
        {
            return this.SelectedUser != null;
        }

        /// <summary>
        /// Both show methods re-run Search with the existing filter text, because the filtered
        /// wrapper has to be rebuilt over the other source collection.
        /// </summary>
        private void ShowAllPlayersExecute()
        {
            this.IsAllPlayers = true;
            this.IsMyBuddies = false;
            this.ListHeaderText = BBStrings.GetString("AllPlayers");
            Search(this.FilterText); ;
        }

        private void ShowMyBuddiesExecute()
        {
            this.IsAllPlayers = false;
            this.IsMyBuddies = true;
            this.ListHeaderText = BBStrings.GetString("MyBuddies");
            Search(this.FilterText); ;
        }

        private void DoneExecute()
        {
            this.RaiseClose();
        }

        /// <summary>
        /// Sends an extension request named addbuddy, with the name under the key buddy. This
        /// method does not touch MyBuddies; the BuddyAdded handler inserts the entry when the
        /// server reports it.
        /// </summary>
        private void AddBuddyExecute()
        {
            if (this.SelectedUser == null) return;

            SFSObject data = new SFSObject();

            data.PutUtfString("buddy", this.SelectedUser.Name);

            var request = new ExtensionRequest("addbuddy", data);

            NetworkCommunicator.Instance.Send(request);
        }

        /// <summary>
        /// Uses the library's built-in buddy removal request. The BuddyRemoved handler removes the
        /// local entry afterwards.
        /// </summary>
        private void RemoveBuddyExecute()
        {
            if (this.SelectedUser == null) return;

            var request = new RemoveBuddyRequest(this.SelectedUser.Name);

            NetworkCommunicator.Instance.Send(request);
        }

        /// <summary>
        /// Blocking goes through the blockbuddy extension request, while unblocking below uses
        /// BlockBuddyRequest with false. The list reflects the new state through the BuddyBlocked
        /// handler.
        /// </summary>
        private void BlockBuddyExecute()
        {
            if (this.SelectedUser == null) return;

            SFSObject data = new SFSObject();

            data.PutUtfString("buddy", this.SelectedUser.Name);

            var request = new ExtensionRequest("blockbuddy", data, null);

            NetworkCommunicator.Instance.Send(request);
        }

        private void UnblockBuddyExecute()
        {
            if (this.SelectedUser == null) return;

            var request = new BlockBuddyRequest(this.SelectedUser.Name, false);

            NetworkCommunicator.Instance.Send(request);
        }





        /// <summary>
        /// Sends a user search for SearchName and hides the find-player panel. Nothing is read back
        /// here, so the list only changes if a later network event updates it.
        /// </summary>
        private void FindPlayerExecute()
        {
            FindUser(SearchName);
            IsFindPlayer = false;
        }
        /// <summary>
        /// Switches to the all-players view before showing the find panel, so a search is made from
        /// the full player list.
        /// </summary>
        private void ShowFindPlayerExecute()
        {
            ShowAllPlayersExecute();
            IsFindPlayer = true;
        }

        /// <summary>
        /// Invites the selected user to SelectedSeat in the room that was joined last. With no seat
        /// chosen, the default of -1 is passed through unchanged, and GetCurrentRoom must not
        /// return null here or reading Id throws.
        /// </summary>
        private void InvitePlayerExecute()
        {
            if (this.SelectedUser == null) return;

            int realSeatIndex = SelectedSeat;
            int realRoom = GetCurrentRoom().Id;

            NetworkCommunicator.Instance.SendInvitation(realSeatIndex, realRoom, this.SelectedUser.GetObject());
        }

        /// <summary>
        /// Sends the boot before the block. Each half checks SelectedUser on its own and does
        /// nothing if no player is selected.
        /// </summary>
        private void BlockAndBootPlayerExecute()
        {
            BootPlayerExecute();
            BlockBuddyExecute();
        }
        private void BootPlayerExecute()
        {
            if (this.SelectedUser == null) return;

            NetworkCommunicator.Instance.BootPlayer(this.SelectedUser.GetObject());
        }

        /// <summary>
        /// Empty text or no selection sends nothing. The event payload is built before MessageText
        /// is cleared; clearing first would report an empty message.
        /// </summary>
        private void SendPrivateMessageExecute()
        {
            if (!string.IsNullOrEmpty(this.MessageText) && this.SelectedUser != null)
            {
                NetworkCommunicator.Instance.SendPrivateMessage(this.MessageText, this.SelectedUser.Id, this.SelectedUser.Name);
                if (PrivateMessageSent != null) PrivateMessageSent(new KeyValuePair<string, string>(this.MessageText, this.SelectedUser.Name));
                this.MessageText = string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds MyBuddies in place and then sorts. Sort can run twice, because
        /// UpdateBuddiesAmongstUsers also calls it when any listed player is a buddy.
        /// </summary>
        private void GetBuddiesList()
        {
            List<Buddy> buddyList = NetworkCommunicator.Instance.FindBuddies();

            MyBuddies.Clear();

            foreach (var buddy in buddyList)
                MyBuddies.Add(new UserViewModel(buddy));

            UpdateBuddiesAmongstUsers();

            Sort();
        }

        #endregion


        #region Helpers

        private bool _isAllPlayers;
        private bool _isMyBuddies;

        /// <summary>
        /// Builds new collections ordered by UserSortComparer instead of sorting in place. It then
        /// wraps whichever collection IsMyBuddies selects and carries the previous Filter predicate
        /// over, so the current name filter survives. Assigning CurrentUsers is what makes the view
        /// see the new order.
        /// </summary>
        private void Sort()
        {
            MyBuddies = new ObservableCollection<UserViewModel>(MyBuddies.OrderBy(p => p, new UserSortComparer()));
            AllPlayers = new ObservableCollection<UserViewModel>(AllPlayers.OrderBy(p => p, new UserSortComparer()));

            // Read before FilteredUsers is replaced, because the old predicate cannot be recovered
            // after the assignment.
            Func<UserViewModel, bool> oldPredicate = FilteredUsers.Filter;

            FilteredUsers = IsMyBuddies ? new FilteredObservableCollection<UserViewModel>(MyBuddies, null) :
                                                 new FilteredObservableCollection<UserViewModel>(AllPlayers, null);

            FilteredUsers.Filter = oldPredicate;

            this.CurrentUsers = FilteredUsers;
        }

        /// <summary>
        /// A null value becomes an empty string, and IndexOf with an empty string returns 0, so
        /// every name matches. The ordinal, case-insensitive test matches anywhere in a name: the
        /// filter an keeps Dana (index 1) and drops Bob (-1). The search is also sent to the server
        /// each time. The first visible entry becomes selected, and an empty result leaves the
        /// previous selection in place.
        /// </summary>
        private void Search(string value)
        {
            if (value == null)
                value = string.Empty;

            NetworkCommunicator.Instance.FindUsers(value);

            FilteredUsers = IsMyBuddies ? new FilteredObservableCollection<UserViewModel>(MyBuddies, null) :
                                                 new FilteredObservableCollection<UserViewModel>(AllPlayers, null);

            FilteredUsers.Filter = it => it.Name.IndexOf(value, StringComparison.OrdinalIgnoreCase) > -1;
            this.CurrentUsers = FilteredUsers;

            if (this.CurrentUsers.Count > 0)
            {
                this.SelectedUser = this.CurrentUsers[0];
            }
        }

        /// <summary>
        /// Sorts only when at least one listed player is a buddy. A list with no buddies keeps its
        /// current order.
        /// </summary>
        private void UpdateBuddiesAmongstUsers()
        {
            bool needToSortBuddies = false;

            foreach (UserViewModel it in AllPlayers)
            {
                if (it.IsBuddy)
                {
                    needToSortBuddies = true;
                }
            }

            if (needToSortBuddies)
                Sort();
        }

        private Room GetCurrentRoom()
        {
            return NetworkCommunicator.Instance._sfs.LastJoinedRoom;
        }
        #endregion

        #region Buddy Helpers

        /// <summary>
        /// Walks forward while the comparer returns exactly -1, then inserts at that position, so
        /// an already ordered MyBuddies stays in comparer order. For example, if the first two
        /// entries compare as -1 and the third as 1, the new buddy goes in at index 2. Returns the
        /// index used.
        /// </summary>
        private int InsertBuddy(Buddy buddy)
        {
            int insertIndex = 0;

            UserViewModel realBuddy = new UserViewModel(buddy);

            UserSortComparer comparer = new UserSortComparer();

            while (MyBuddies.Count > insertIndex && comparer.Compare(MyBuddies[insertIndex], realBuddy) == -1)
                insertIndex++;

            MyBuddies.Insert(insertIndex, realBuddy);

            return insertIndex;
        }

        #endregion

        #region Networking

        private void FindUser(string userName)
        {
            NetworkCommunicator.Instance.FindUsers(userName);
        }

        #region Subscription

        /// <summary>
        /// Must mirror Subscribe exactly. Any handler added there but not removed here stays
        /// attached to the singleton.
        /// </summary>
        protected override void Unsubscribe()
        {
            NetworkCommunicator.Instance.UserListUpdated -= UserListUpdated;
            NetworkCommunicator.Instance.UserVariableUpdated -= Instance_UserVariableUpdated;
            NetworkCommunicator.Instance.BuddyOnlineUpdated -= BuddyOnlineUpdated;
            NetworkCommunicator.Instance.BuddyVariableUpdated -= Instance_BuddyVariableUpdated;
            NetworkCommunicator.Instance.BuddyAdded -= BuddyAdded;
            NetworkCommunicator.Instance.BuddyRemoved -= BuddyRemoved;
            NetworkCommunicator.Instance.BuddyBlocked -= Instance_BuddyBlocked;
            NetworkCommunicator.Instance.BuddyListInitialized -= BuddyListInitialized;
            NetworkCommunicator.Instance.BuddyMessage -= Instance_BuddyMessage;
            NetworkCommunicator.Instance.PrivateMessage -= Instance_PrivateMessage;
        }

        private void Subscribe()
        {
            NetworkCommunicator.Instance.UserListUpdated += UserListUpdated;
            NetworkCommunicator.Instance.UserVariableUpdated += Instance_UserVariableUpdated;
            NetworkCommunicator.Instance.BuddyOnlineUpdated += BuddyOnlineUpdated;
            NetworkCommunicator.Instance.BuddyVariableUpdated += Instance_BuddyVariableUpdated;
            NetworkCommunicator.Instance.BuddyAdded += BuddyAdded;
            NetworkCommunicator.Instance.BuddyRemoved += BuddyRemoved;
            NetworkCommunicator.Instance.BuddyBlocked += Instance_BuddyBlocked;
            NetworkCommunicator.Instance.BuddyListInitialized += BuddyListInitialized;
            NetworkCommunicator.Instance.BuddyMessage += Instance_BuddyMessage;
            NetworkCommunicator.Instance.PrivateMessage += Instance_PrivateMessage;
        }

        /// <summary>
        /// Hands the real work to Dispatch, as the other handlers that touch collections also do.
        /// </summary>
        void Instance_UserVariableUpdated(VariableChangeEventArgs obj)
        {
            Dispatch(() => OnUserVariableChanged(obj));
        }

        /// <summary>
        /// Returns at once when the target is not a User. For a player found by name in AllPlayers,
        /// MyBuddies or both, each changed variable name in the switch raises a notification for
        /// the matching statistics property; names not listed are ignored.
        /// </summary>
        void OnUserVariableChanged(VariableChangeEventArgs obj)
        {
            List<string> changeList = obj.ChangeList;

            User savedUser = obj.Target as User;

            if (savedUser == null) return;

            UserViewModel target = null;
            // Checking with Any before First avoids the exception First throws when no name
            // matches.
            if (AllPlayers.Any(it => it.Name == savedUser.Name))
            {
                target = AllPlayers.First(it => it.Name == savedUser.Name);
                foreach (string it in changeList)
                {
                    string variableName = it;

                    switch (variableName)
                    {
                        case "il":
                            target.NotifyPropertChanged("ImPsLost");
                            break;
                        case "iw":
                            target.NotifyPropertChanged("ImPsWon");
                            break;
                        case "rl":
                            target.NotifyPropertChanged("RubbersLost");
                            break;
                        case "rw":
                            target.NotifyPropertChanged("RubbersWon");
                            break;
                    }
                }
            }

            if (MyBuddies.Any(it => it.Name == savedUser.Name))
            {
                target = MyBuddies.First(it => it.Name == savedUser.Name);
                foreach (string it in changeList)
                {
                    string variableName = it;

                    switch (variableName)
                    {
                        case "il":
                            target.NotifyPropertChanged("ImPsLost");
                            break;
                        case "iw":
                            target.NotifyPropertChanged("ImPsWon");
                            break;
                        case "rl":
                            target.NotifyPropertChanged("RubbersLost");
                            break;
                        case "rw":
                            target.NotifyPropertChanged("RubbersWon");
                            break;
                    }
                }
            }
        }

        void Instance_BuddyBlocked(Buddy obj)
        {
            Dispatch(() => OnBuddyBlocked(obj));
        }

        /// <summary>
        /// Expects the buddy to already be in MyBuddies, because First throws
        /// InvalidOperationException when no name matches. The AllPlayers lookup is guarded and
        /// optional. Sort runs last so the new blocked state is reflected in the ordering.
        /// </summary>
        void OnBuddyBlocked(Buddy obj)
        {
            UserViewModel target = MyBuddies.First(it => it.Name == obj.Name);
            target.NotifyPropertChanged("IsBlocked");

            if (AllPlayers.Any(it => it.Name == obj.Name))
            {
                target = AllPlayers.First(it => it.Name == obj.Name);
                target.NotifyPropertChanged("IsBlocked");
            }
            Sort();

        }

        void Instance_BuddyVariableUpdated(VariableChangeEventArgs obj)
        {
            Dispatch(() => OnBuddyVariableChanged(obj));
        }

        /// <summary>
        /// Buddy variable names are matched with a $ prefix, unlike the user variable names above.
        /// MyBuddies must contain the buddy, while AllPlayers is checked before it is used.
        /// </summary>
        void OnBuddyVariableChanged(VariableChangeEventArgs obj)
        {
            List<string> changeList = obj.ChangeList;
            Buddy savedBuddy = obj.Target as Buddy;

            UserViewModel target = MyBuddies.First(it => it.Name == savedBuddy.Name);

            foreach (string it in changeList)
            {
                string variableName = it;

                switch (variableName)
                {
                    case "$il":
                        target.NotifyPropertChanged("ImPsLost");
                        break;
                    case "$iw":
                        target.NotifyPropertChanged("ImPsWon");
                        break;
                    case "$rl":
                        target.NotifyPropertChanged("RubbersLost");
                        break;
                    case "$rw":
                        target.NotifyPropertChanged("RubbersWon");
                        break;
                }
            }

            if (AllPlayers.Any(it => it.Name == savedBuddy.Name))
            {
                target = AllPlayers.First(it => it.Name == savedBuddy.Name);
                foreach (string it in changeList)
                {
                    string variableName = it;

                    switch (variableName)
                    {
                        case "$il":
                            target.NotifyPropertChanged("ImPsLost");
                            break;
                        case "$iw":
                            target.NotifyPropertChanged("ImPsWon");
                            break;
                        case "$rl":
                            target.NotifyPropertChanged("RubbersLost");
                            break;
                        case "$rw":
                            target.NotifyPropertChanged("RubbersWon");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the whole buddy list when the network reports that it has been initialized.
        /// </summary>
        private void BuddyListInitialized()
        {
            Dispatch(GetBuddiesList);
        }

        private void BuddyOnlineUpdated(Buddy obj)
        {
            Dispatch(() => OnBuddyOnlineChanged(obj));
        }

        /// <summary>
        /// Follows the same pattern as blocking: the buddy must exist in MyBuddies, the matching
        /// player entry is optional, and Sort runs afterwards.
        /// </summary>
        void OnBuddyOnlineChanged(Buddy obj)
        {
            UserViewModel target = MyBuddies.First(it => it.Name == obj.Name);
            target.NotifyPropertChanged("IsOnline");

            if (AllPlayers.Any(it => it.Name == obj.Name))
            {
                target = AllPlayers.First(it => it.Name == obj.Name);
                target.NotifyPropertChanged("IsOnline");
            }

            Sort();
        }

        /// <summary>
        /// Reads the text from key m inside the data object and labels a null buddy with the
        /// localized Server string. Unlike the other handlers, this one raises
        /// PrivateMessageRecieved without going through Dispatch.
        /// </summary>
        void Instance_BuddyMessage(BaseEvent obj)
        {
            SFSObject data = (SFSObject)obj.Params["data"];
            string message = data.GetUtfString("m");
            var sender = (Buddy)obj.Params["buddy"];

            if (PrivateMessageRecieved != null)
                PrivateMessageRecieved(sender == null ? new KeyValuePair<string, string>(message, BBStrings.GetString("Server")) : new KeyValuePair<string, string>(message, sender.Name));
        }

        void Instance_PrivateMessage(BaseEvent obj)
        {
            // The server sends a private message back to its sender too, whose copy
            // PrivateMessageSent has already shown.
            var sender = (User)obj.Params["sender"];
            if (sender == NetworkCommunicator.Instance._sfs.MySelf)
                return;

            if (PrivateMessageRecieved != null)
                PrivateMessageRecieved(new KeyValuePair<string, string>((string)obj.Params["message"], sender.Name));
        }

        /// <summary>
        /// Rebuilds AllPlayers from the new list without the local user, then re-sorts. Afterwards
        /// it restores the previous selection by name in the new CurrentUsers, because the old view
        /// model object no longer exists. If nothing was selected, the first entry is picked; an
        /// empty list leaves SelectedUser unchanged.
        /// </summary>
        private void UserListUpdated(IEnumerable<User> list)
        {
            Dispatch(() =>
            {
                // Captured before Clear, because the matching name is looked up again after the
                // rebuild.
                var savedUser = this.SelectedUser;

                AllPlayers.Clear();
                foreach (User it in list.Where(it => !it.IsItMe))
                    AllPlayers.Add(new UserViewModel(it));

                UpdateBuddiesAmongstUsers();

                Sort();

                foreach (UserViewModel it in CurrentUsers)
                {
                    if (savedUser != null && it.Name == savedUser.Name)
                        this.SelectedUser = it;

                    if (this.SelectedUser == null && this.CurrentUsers.Count > 0)
                    {
                        this.SelectedUser = this.CurrentUsers[0];
                    }
                }
            });
        }

        /// <summary>
        /// InsertBuddy places the new buddy in sorted position; the returned index is not used
        /// here.
        /// </summary>
        private void BuddyAdded(Buddy buddy)
        {
            Dispatch(() => InsertBuddy(buddy));
        }

        /// <summary>
        /// Matches by name, not by object. The buddy must already be present in MyBuddies, or First
        /// throws.
        /// </summary>
        private void BuddyRemoved(Buddy buddy)
        {
            Dispatch(() =>
            {
                string name = buddy.Name;
                MyBuddies.Remove(MyBuddies.First(it => it.Name == name));
            });
        }
        #endregion

        #endregion
    }
}
