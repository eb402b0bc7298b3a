// Stand-in for the game server client library's events, socket and log types (Sfs2X.Core,
// Sfs2X.Core.Sockets, Sfs2X.Logging).
using System.Collections;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, Hashtable parameters)
        {
            Type = type;
            Params = parameters;
        }

        public string Type { get; private set; }
        /// <summary>The event's values by name; a name the event does not carry gives null.</summary>
        public Hashtable Params { get; private set; }
    }

    /// <summary>
    /// In this stub each event type, here and in SFSBuddyEvent, is the constant's own name, such as
    /// "CONNECTION"; the library uses other strings (for CONNECTION, "connection"), so compare
    /// events with the constants, not with literal strings.
    /// </summary>
    public static class SFSEvent
    {
        public const string CONNECTION = nameof(CONNECTION);
        public const string CONNECTION_LOST = nameof(CONNECTION_LOST);
        public const string LOGIN = nameof(LOGIN);
        public const string LOGIN_ERROR = nameof(LOGIN_ERROR);
        public const string LOGOUT = nameof(LOGOUT);
        public const string PUBLIC_MESSAGE = nameof(PUBLIC_MESSAGE);
        public const string PRIVATE_MESSAGE = nameof(PRIVATE_MESSAGE);
        public const string OBJECT_MESSAGE = nameof(OBJECT_MESSAGE);
        public const string ADMIN_MESSAGE = nameof(ADMIN_MESSAGE);
        public const string ROOM_ADD = nameof(ROOM_ADD);
        public const string ROOM_REMOVE = nameof(ROOM_REMOVE);
        public const string ROOM_JOIN = nameof(ROOM_JOIN);
        public const string ROOM_JOIN_ERROR = nameof(ROOM_JOIN_ERROR);
        public const string ROOM_CREATION_ERROR = nameof(ROOM_CREATION_ERROR);
        public const string ROOM_GROUP_SUBSCRIBE = nameof(ROOM_GROUP_SUBSCRIBE);
        public const string ROOM_VARIABLES_UPDATE = nameof(ROOM_VARIABLES_UPDATE);
        public const string USER_ENTER_ROOM = nameof(USER_ENTER_ROOM);
        public const string USER_EXIT_ROOM = nameof(USER_EXIT_ROOM);
        public const string USER_COUNT_CHANGE = nameof(USER_COUNT_CHANGE);
        public const string USER_VARIABLES_UPDATE = nameof(USER_VARIABLES_UPDATE);
        public const string USER_FIND_RESULT = nameof(USER_FIND_RESULT);
        public const string INVITATION = nameof(INVITATION);
        public const string INVITATION_REPLY = nameof(INVITATION_REPLY);
        public const string INVITATION_REPLY_ERROR = nameof(INVITATION_REPLY_ERROR);
    }

    public static class SFSBuddyEvent
    {
        public const string BUDDY_ADD = nameof(BUDDY_ADD);
        public const string BUDDY_REMOVE = nameof(BUDDY_REMOVE);
        public const string BUDDY_BLOCK = nameof(BUDDY_BLOCK);
        public const string BUDDY_ERROR = nameof(BUDDY_ERROR);
        public const string BUDDY_MESSAGE = nameof(BUDDY_MESSAGE);
        public const string BUDDY_LIST_INIT = nameof(BUDDY_LIST_INIT);
        public const string BUDDY_ONLINE_STATE_UPDATE = nameof(BUDDY_ONLINE_STATE_UPDATE);
        public const string BUDDY_VARIABLES_UPDATE = nameof(BUDDY_VARIABLES_UPDATE);
    }
}

namespace Sfs2X.Core.Sockets
{
    public interface ISocketLayer
    {
    }

    /// <summary>The link to the zone: a call within this process, no socket.</summary>
    public class InProcessSocket : ISocketLayer
    {
    }

    public class SocketEngine
    {
        public ISocketLayer Socket { get; } = new InProcessSocket();
    }
}

namespace Sfs2X.Logging
{
    /// <summary>
    /// This stub defines only DEBUG; the library's LogLevel also has INFO, WARN and ERROR.
    /// </summary>
    public enum LogLevel { DEBUG }
}
