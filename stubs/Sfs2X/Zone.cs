// Stand-in for the online game server itself: one zone of users and table rooms, kept in this
// process and shared by its SmartFox clients. It answers logins, messages, user searches, buddy
// list requests and the table extensions (create, join and leave a table); the other extension
// commands are the real server's own code and go unanswered.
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
        private static int _lastId;

        /// <summary>The seat a table's creator takes: South, the seat whose "ssa" variable keeps it for a human.</summary>
        private const int CreatorSeat = 2;

        internal static List<User> Users { get { lock (Sync) return _users.ToList<User>(); } }
        internal static List<Room> Rooms { get { lock (Sync) return _rooms.ToList<Room>(); } }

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
                    case PublicMessageRequest r when room != null && r.Room == room:
                        foreach (var u in room.Users) u.Client.Post(SFSEvent.PUBLIC_MESSAGE, "room", room, "sender", me, "message", r.Message);
                        break;
                    case PrivateMessageRequest r:
                        var recipient = _users.FirstOrDefault(u => u.Id == r.RecipientId);
                        if (recipient == null) break;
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
                        client.Post(SFSBuddyEvent.BUDDY_ERROR, "errorMessage", r.BuddyName + " is not in the buddy list");
                        break;
                    case BlockBuddyRequest r:
                        client.Post(SFSBuddyEvent.BUDDY_ERROR, "errorMessage", r.BuddyName + " is not in the buddy list");
                        break;
                    case InviteUsersRequest r:
                        var names = r.InvitedUsers.Select(i => i is Buddy ? ((Buddy)i).Name : ((User)i).Name).ToList();
                        foreach (var u in _users.Where(u => names.Contains(u.Name)))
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
            foreach (var stat in new[] { "rw", "rl", "iw", "il" }) user.SetVariable(new SFSUserVariable(stat, 0));
            _users.Add(user);
            client.MySelf = user;

            var data = new SFSObject();
            data.PutUtfString("ip", client.Host);
            client.Post(SFSEvent.LOGIN, "user", user, "data", data);
        }

        internal static void Leave(SFSUser user)
        {
            if (user == null) return;
            lock (Sync)
            {
                LeaveTable(user);
                _users.Remove(user);
            }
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
        }

        /// <summary>An empty table is removed from the zone.</summary>
        private static void LeaveTable(SFSUser user)
        {
            var room = _rooms.FirstOrDefault(r => r.Users.Contains(user));
            if (room == null) return;

            foreach (var u in room.Users) u.Client.Post(SFSEvent.USER_EXIT_ROOM, "user", user, "room", room);
            room.Users.Remove(user);
            if (room.Users.Count > 0) return;
            _rooms.Remove(room);
            foreach (var u in _users) u.Client.Post(SFSEvent.ROOM_REMOVE, "room", room);
        }
    }
}
