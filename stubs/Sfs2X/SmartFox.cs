// Stand-in for the game server client library's client (Sfs2X.SmartFox) and its managers. It
// connects to the zone kept in this process (Zone.cs) when the config file names this machine,
// and dispatches the zone's answers on the thread that calls ProcessEvents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sfs2X.Core;
using Sfs2X.Core.Sockets;
using Sfs2X.Entities;
using Sfs2X.Logging;
using Sfs2X.Requests;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly Dictionary<string, List<EventListenerDelegate>> _listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly Queue<BaseEvent> _queue = new Queue<BaseEvent>();
        private readonly SocketEngine _socketEngine = new SocketEngine();

        public SmartFox(bool debug)
        {
            BuddyManager = new BuddyManager(this);
        }

        /// <summary>The address read from the config file.</summary>
        internal string Host { get; private set; }
        public bool IsConnected { get; private set; }
        public User MySelf { get; internal set; }
        public Room LastJoinedRoom { get; private set; }
        public RoomManager RoomManager { get; } = new RoomManager();
        public UserManager UserManager { get; } = new UserManager();
        public BuddyManager BuddyManager { get; private set; }

        public SocketEngine GetSocketEngine()
        {
            return _socketEngine;
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!_listeners.ContainsKey(eventType)) _listeners[eventType] = new List<EventListenerDelegate>();
            _listeners[eventType].Add(listener);
        }

        public void AddLogListener(LogLevel level, EventListenerDelegate listener)
        {
            AddEventListener("log" + level, listener);
        }

        /// <summary>
        /// Reads the server address from the config file's ip element and, when asked, connects.
        /// Only this machine's zone can be reached: another address fails to connect.
        /// </summary>
        public void LoadConfig(string filePath, bool connectOnParse)
        {
            try
            {
                Host = XDocument.Load(filePath).Root.Element("ip").Value.Trim();
            }
            catch (Exception e)
            {
                Post(SFSEvent.CONNECTION, "success", false, "errorMessage", "Config file " + filePath + ": " + e.Message);
                return;
            }
            if (!connectOnParse) return;

            IsConnected = Host == "127.0.0.1" || Host == "localhost";
            Post(SFSEvent.CONNECTION, "success", IsConnected,
                 "errorMessage", IsConnected ? null : "No game server at " + Host + "; the zone is served on this machine (127.0.0.1)");
            if (IsConnected)
                Post("log" + LogLevel.DEBUG, "message", "Connected to the zone kept in this process at " + Host);
        }

        public void Send(IRequest request)
        {
            if (IsConnected) Zone.Handle(this, request);
        }

        public void Disconnect()
        {
            if (!IsConnected) return;
            Zone.Leave(MySelf as SFSUser);
            IsConnected = false;
            Post(SFSEvent.CONNECTION_LOST, "reason", "manual");
        }

        /// <summary>Runs the listeners of every event the zone has queued, on the calling thread.</summary>
        public void ProcessEvents()
        {
            BaseEvent[] events;
            lock (_queue)
            {
                events = _queue.ToArray();
                _queue.Clear();
            }
            foreach (var evt in events)
            {
                if (evt.Type == SFSEvent.ROOM_JOIN) LastJoinedRoom = (Room)evt.Params["room"];
                if (evt.Type == SFSEvent.USER_EXIT_ROOM && evt.Params["user"] == MySelf && evt.Params["room"] == LastJoinedRoom) LastJoinedRoom = null;
                List<EventListenerDelegate> listeners;
                if (_listeners.TryGetValue(evt.Type, out listeners))
                    foreach (var listener in listeners.ToArray()) listener(evt);
            }
        }

        /// <summary>Queues an event for this client; pairs are parameter name, value, name, value...</summary>
        internal void Post(string type, params object[] pairs)
        {
            var parameters = new Hashtable();
            for (int i = 0; i < pairs.Length; i += 2) parameters[pairs[i]] = pairs[i + 1];
            lock (_queue) _queue.Enqueue(new BaseEvent(type, parameters));
        }
    }

    public class RoomManager
    {
        public List<Room> GetRoomList()
        {
            return Zone.Rooms;
        }
    }

    public class UserManager
    {
        public List<User> GetUserList()
        {
            return Zone.Users;
        }

        public User GetUserByName(string name)
        {
            return Zone.Users.FirstOrDefault(u => u.Name == name);
        }
    }

    /// <summary>The buddy list of the logged-in user, as the zone keeps it.</summary>
    public class BuddyManager
    {
        private readonly SmartFox _client;

        internal BuddyManager(SmartFox client)
        {
            _client = client;
        }

        public List<Buddy> BuddyList
        {
            get { return Zone.BuddyList(_client.MySelf); }
        }

        public Buddy GetBuddyByName(string name)
        {
            return BuddyList.FirstOrDefault(b => b.Name == name);
        }

        public Buddy GetBuddyById(int id)
        {
            return BuddyList.FirstOrDefault(b => b.Id == id);
        }
    }
}
