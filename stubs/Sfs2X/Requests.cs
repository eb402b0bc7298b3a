// Stand-in for the game server client library's requests (Sfs2X.Requests and its Buddylist and
// Game namespaces): plain values that the in-process zone reads. The zone has no accounts, so a
// login's password is not kept.
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Match;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    public class LoginRequest : IRequest
    {
        /// <summary>
        /// Besides the password, the zone name and parameters are dropped here; the library sends
        /// all of them with the login.
        /// </summary>
        public LoginRequest(string userName, string password, string zoneName, SFSObject parameters)
        {
            UserName = userName;
        }

        internal string UserName { get; }
    }

    public class LogoutRequest : IRequest
    {
    }

    public class ExtensionRequest : IRequest
    {
        /// <summary>
        /// The room is ignored here; the library sends its id with the command.
        /// </summary>
        public ExtensionRequest(string command, SFSObject parameters, Room room = null)
        {
            Command = command;
            Parameters = parameters;
        }

        internal string Command { get; }
        internal SFSObject Parameters { get; }
    }

    public class PublicMessageRequest : IRequest
    {
        public PublicMessageRequest(string message, SFSObject parameters, Room room)
        {
            Message = message;
            Room = room;
        }

        internal string Message { get; }
        internal Room Room { get; }
    }

    public class PrivateMessageRequest : IRequest
    {
        public PrivateMessageRequest(string message, int recipientId)
        {
            Message = message;
            RecipientId = recipientId;
        }

        internal string Message { get; }
        internal int RecipientId { get; }
    }

    public class ObjectMessageRequest : IRequest
    {
        public ObjectMessageRequest(SFSObject obj, Room room, ICollection<User> recipients)
        {
            Object = obj;
            Room = room;
            Recipients = recipients;
        }

        internal SFSObject Object { get; }
        internal Room Room { get; }
        internal ICollection<User> Recipients { get; }
    }

    public class FindUsersRequest : IRequest
    {
        /// <summary>
        /// The target is ignored here, so the search covers the whole zone; the library limits it
        /// to the given room, group or list.
        /// </summary>
        public FindUsersRequest(MatchExpression expression, object target, int limit)
        {
            Expression = expression;
            Limit = limit;
        }

        internal MatchExpression Expression { get; }
        internal int Limit { get; }
    }

    public class RoomSettings
    {
        public RoomSettings(string name)
        {
        }
    }

    /// <summary>The zone makes its tables through the table extension, so this goes unanswered.</summary>
    public class CreateRoomRequest : IRequest
    {
        public CreateRoomRequest(RoomSettings settings, bool autoJoin)
        {
        }
    }
}

namespace Sfs2X.Requests.Buddylist
{
    public class InitBuddyListRequest : IRequest
    {
    }

    public class BlockBuddyRequest : IRequest
    {
        public BlockBuddyRequest(string buddyName, bool blocked)
        {
            BuddyName = buddyName;
            Blocked = blocked;
        }

        internal string BuddyName { get; }
        internal bool Blocked { get; }
    }

    public class RemoveBuddyRequest : IRequest
    {
        public RemoveBuddyRequest(string buddyName) { BuddyName = buddyName; }
        internal string BuddyName { get; }
    }
}

namespace Sfs2X.Requests.Game
{
    public class InviteUsersRequest : IRequest
    {
        /// <summary>
        /// The answer time is dropped here; the library sends it so that invitations expire.
        /// </summary>
        public InviteUsersRequest(List<object> invitedUsers, int secondsForAnswer, SFSObject parameters)
        {
            InvitedUsers = invitedUsers;
            Parameters = parameters;
        }

        internal List<object> InvitedUsers { get; }
        internal SFSObject Parameters { get; }
    }
}
