// Stand-in for the online game server itself: one zone of users and table rooms, kept in this
// process and shared by its SmartFox clients. It answers logins, messages, user searches, the
// buddy requests (the list; adding and blocking, which come as the "addbuddy" and "blockbuddy"
// extensions; removing and unblocking) and the table extensions (create, join and leave a table,
// and boot a player from it); the other extension commands are the real server's own code and go
// unanswered. Each user's buddy list is kept under the user's name while the program runs.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Requests.Buddylist;
using Sfs2X.Requests.Game;

namespace Sfs2X
{
    internal static class Zone
    {
        internal static readonly object Sync = new object();
        private static readonly List<SFSUser> _users = new List<SFSUser>();
        private static readonly List<SFSRoom> _rooms = new List<SFSRoom>();
        private static readonly Dictionary<string, List<SFSBuddy>> _buddies = new Dictionary<string, List<SFSBuddy>>();
        private static readonly string[] _stats = { "rw", "rl", "iw", "il" };
        private static int _lastId;

        /// <summary>The seat a table's creator takes: South, the seat whose "ssa" variable keeps it for a human.</summary>
        private const int CreatorSeat = 2;

        internal static List<User> Users { get { lock (Sync) return _users.ToList<User>(); } }
        internal static List<Room> Rooms { get { lock (Sync) return _rooms.ToList<Room>(); } }

        internal static List<Buddy> BuddyList(User owner)
        {
            if (owner == null) return new List<Buddy>();
            lock (Sync) return Buddies(owner.Name).ToList<Buddy>();
        }

        internal static void Handle(SmartFox client, IRequest request)
        {
            lock (Sync)
            {
                var login = request as LoginRequest;
                if (login != null)
                {
                    Login(client, login.UserName);
                    return;
                }
                var me = client.MySelf as SFSUser;
                if (me == null || !_users.Contains(me)) return;
                var room = _rooms.FirstOrDefault(r => r.Users.Contains(me));

                switch (request)
                {
                    case LogoutRequest _:
                        Leave(me);
                        client.MySelf = null;
                        client.Post(SFSEvent.LOGOUT);
                        break;
                    case ExtensionRequest r when r.Command == "createtablev2":
                        CreateTable(me, r.Parameters);
                        break;
                    case ExtensionRequest r when r.Command == "jointablev2":
                        JoinTable(me, _rooms.FirstOrDefault(t => t.Id == r.Parameters.GetInt("tid")), r.Parameters.GetInt("sid"));
                        break;
                    case ExtensionRequest r when r.Command == "leavetablev2":
                        LeaveTable(me);
                        break;
                    case ExtensionRequest r when r.Command == "bootplayerv2" && room != null:
                        var booted = room.Users.FirstOrDefault(u => u.Id == r.Parameters.GetInt("pid"));
                        if (booted != null) LeaveTable(booted);
                        break;
                    case ExtensionRequest r when r.Command == "addbuddy":
                        AddBuddy(me, r.Parameters.GetUtfString("buddy"));
                        break;
                    case ExtensionRequest r when r.Command == "blockbuddy":
                        BlockBuddy(me, r.Parameters.GetUtfString("buddy"), true);
                        break;
                    case PublicMessageRequest r when room != null && r.Room == room:
                        foreach (var u in room.Users) u.Client.Post(SFSEvent.PUBLIC_MESSAGE, "room", room, "sender", me, "message", r.Message);
                        break;
                    case PrivateMessageRequest r:
                        var recipient = _users.FirstOrDefault(u => u.Id == r.RecipientId);
                        if (recipient == null || HasBlocked(recipient, me)) break;
                        foreach (var u in new[] { me, recipient }.Distinct())
                            u.Client.Post(SFSEvent.PRIVATE_MESSAGE, "sender", me, "recipient", recipient, "message", r.Message);
                        break;
                    case ObjectMessageRequest r when room != null && r.Room == room:
                        foreach (var u in room.Users.Where(u => r.Recipients == null || r.Recipients.Contains(u)))
                            u.Client.Post(SFSEvent.OBJECT_MESSAGE, "sender", me, "message", r.Object);
                        break;
                    case FindUsersRequest r:
                        client.Post(SFSEvent.USER_FIND_RESULT, "users", _users.Where(r.Expression.Matches).Take(r.Limit).ToList<User>());
                        break;
                    case InitBuddyListRequest _:
                        client.Post(SFSBuddyEvent.BUDDY_LIST_INIT, "buddyList", client.BuddyManager.BuddyList);
                        break;
                    case RemoveBuddyRequest r:
                        RemoveBuddy(me, r.BuddyName);
                        break;
                    case BlockBuddyRequest r:
                        BlockBuddy(me, r.BuddyName, r.Blocked);
                        break;
                    case InviteUsersRequest r:
                        var names = r.InvitedUsers.Select(i => i is Buddy ? ((Buddy)i).Name : ((User)i).Name).ToList();
                        foreach (var u in _users.Where(u => names.Contains(u.Name) && !HasBlocked(u, me)))
                            u.Client.Post(SFSEvent.INVITATION, "invitation", new Invitation(++_lastId, me, r.Parameters));
                        break;
                }
            }
        }

        /// <summary>The zone keeps no accounts: any name logs in, and ends that name's earlier session.</summary>
        private static void Login(SmartFox client, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                client.Post(SFSEvent.LOGIN_ERROR, "errorMessage", "Enter a user name");
                return;
            }
            foreach (var old in _users.Where(u => u.Name == name).ToList()) Leave(old);

            var user = new SFSUser(++_lastId, name, client);
            user.SetVariable(new SFSUserVariable("nn", name));
            foreach (var stat in _stats) user.SetVariable(new SFSUserVariable(stat, 0));
            _users.Add(user);
            client.MySelf = user;
            SetOnline(user, true);

            var data = new SFSObject();
            data.PutUtfString("ip", client.Host);
            client.Post(SFSEvent.LOGIN, "user", user, "data", data);
        }

        /// <summary>A session that another login of the same name ended has already left.</summary>
        internal static void Leave(SFSUser user)
        {
            lock (Sync)
            {
                if (user == null || !_users.Contains(user)) return;
                LeaveTable(user);
                _users.Remove(user);
                SetOnline(user, false);
            }
        }

        /// <summary>
        /// Sets the user's own "__BV_ONLINE__" variable and the online state of the user's entries
        /// in every buddy list, and tells the logged-in owners of those lists.
        /// </summary>
        private static void SetOnline(SFSUser user, bool online)
        {
            user.SetVariable(new SFSUserVariable("__BV_ONLINE__", online));
            foreach (var list in _buddies)
            {
                var buddy = list.Value.FirstOrDefault(b => b.Name == user.Name);
                if (buddy == null) continue;
                if (online) buddy.Id = user.Id;
                buddy.SetVariable(new SFSBuddyVariable("$__BV_ONLINE__", online));
                foreach (var owner in _users.Where(u => u.Name == list.Key && u != user))
                    owner.Client.Post(SFSBuddyEvent.BUDDY_ONLINE_STATE_UPDATE, "buddy", buddy);
            }
        }

        private static List<SFSBuddy> Buddies(string ownerName)
        {
            List<SFSBuddy> list;
            if (!_buddies.TryGetValue(ownerName, out list)) _buddies[ownerName] = list = new List<SFSBuddy>();
            return list;
        }

        /// <summary>A blocked buddy's private messages and invitations do not reach the owner.</summary>
        private static bool HasBlocked(SFSUser owner, SFSUser sender)
        {
            return Buddies(owner.Name).Any(b => b.Name == sender.Name && b.IsBlocked);
        }

        /// <summary>
        /// Adds a name to the owner's buddy list. The zone keeps no accounts, so any name but the
        /// owner's own may be added; the buddy's statistics are those of its user when logged in.
        /// </summary>
        private static SFSBuddy AddBuddy(SFSUser owner, string name)
        {
            var list = Buddies(owner.Name);
            if (string.IsNullOrEmpty(name) || name == owner.Name || list.Any(b => b.Name == name))
            {
                owner.Client.Post(SFSBuddyEvent.BUDDY_ERROR, "errorMessage", "Cannot add " + name + " to the buddy list");
                return null;
            }
            var user = _users.FirstOrDefault(u => u.Name == name);
            var buddy = new SFSBuddy(user == null ? 0 : user.Id, name);
            buddy.SetVariable(new SFSBuddyVariable("$__BV_ONLINE__", user != null));
            foreach (var stat in _stats) buddy.SetVariable(new SFSBuddyVariable("$" + stat, user == null ? 0 : user.GetVariable(stat).Value));
            list.Add(buddy);
            owner.Client.Post(SFSBuddyEvent.BUDDY_ADD, "buddy", buddy);
            return buddy;
        }

        private static void RemoveBuddy(SFSUser owner, string name)
        {
            var list = Buddies(owner.Name);
            var buddy = list.FirstOrDefault(b => b.Name == name);
            if (buddy == null)
            {
                owner.Client.Post(SFSBuddyEvent.BUDDY_ERROR, "errorMessage", name + " is not in the buddy list");
                return;
            }
            list.Remove(buddy);
            owner.Client.Post(SFSBuddyEvent.BUDDY_REMOVE, "buddy", buddy);
        }

        /// <summary>Blocking a name that is not in the list adds it first.</summary>
        private static void BlockBuddy(SFSUser owner, string name, bool blocked)
        {
            var buddy = Buddies(owner.Name).FirstOrDefault(b => b.Name == name);
            if (buddy == null && blocked)
                buddy = AddBuddy(owner, name);
            else if (buddy == null)
                owner.Client.Post(SFSBuddyEvent.BUDDY_ERROR, "errorMessage", name + " is not in the buddy list");
            if (buddy == null) return;
            buddy.IsBlocked = blocked;
            owner.Client.Post(SFSBuddyEvent.BUDDY_BLOCK, "buddy", buddy);
        }

        /// <summary>
        /// Makes a table room from the request's name and variables, with the creator as its owner,
        /// and seats the creator.
        /// </summary>
        private static void CreateTable(SFSUser owner, SFSObject parameters)
        {
            var name = parameters.GetUtfString("name");
            var room = new SFSRoom(++_lastId, string.IsNullOrEmpty(name) ? owner.Name : name);
            foreach (var variable in parameters.GetSFSArray("variables").Items)
                room.SetVariable(variable.GetUtfString("name"), variable.Get("value"));
            room.SetVariable("owner", owner.Id);
            room.SetVariable("ip", owner.Client.Host);
            _rooms.Add(room);

            foreach (var u in _users) u.Client.Post(SFSEvent.ROOM_ADD, "room", room);
            JoinTable(owner, room, CreatorSeat);
        }

        /// <summary>
        /// Seats the user at a free seat (0 North to 3 West) of the table, leaving the table the
        /// user was at; a user already at this table moves to the seat.
        /// </summary>
        private static void JoinTable(SFSUser user, SFSRoom room, int seat)
        {
            if (room == null || seat < 0 || seat > 3 || room.Users.Any(u => u != user && u.GetVariable("sid").GetIntValue() == seat))
            {
                user.Client.Post(SFSEvent.ROOM_JOIN_ERROR, "errorMessage", room == null ? "No such table" : "Seat " + seat + " is not free");
                return;
            }
            var seated = room.Users.Contains(user);
            if (!seated) LeaveTable(user);

            user.SetVariable(new SFSUserVariable("sid", seat));
            user.SetVariable(new SFSUserVariable("rid", room.Id));
            if (!seated)
            {
                foreach (var u in room.Users) u.Client.Post(SFSEvent.USER_ENTER_ROOM, "user", user, "room", room);
                room.Users.Add(user);
            }
            user.Client.Post(SFSEvent.ROOM_JOIN, "room", room);
            SeatsChanged(room);
        }

        /// <summary>The lobby's table lists re-read a table whose seats changed.</summary>
        private static void SeatsChanged(SFSRoom room)
        {
            foreach (var u in _users) u.Client.Post(SFSEvent.ROOM_VARIABLES_UPDATE, "room", room);
        }

        /// <summary>An empty table is removed from the zone.</summary>
        private static void LeaveTable(SFSUser user)
        {
            var room = _rooms.FirstOrDefault(r => r.Users.Contains(user));
            if (room == null) return;

            foreach (var u in room.Users) u.Client.Post(SFSEvent.USER_EXIT_ROOM, "user", user, "room", room);
            room.Users.Remove(user);
            if (room.Users.Count > 0)
            {
                SeatsChanged(room);
                return;
            }
            _rooms.Remove(room);
            foreach (var u in _users) u.Client.Post(SFSEvent.ROOM_REMOVE, "room", room);
        }
    }
}
