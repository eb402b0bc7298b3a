/*
 * Keeps one SmartFox client connection for the application and turns it into plain method calls
 * and .NET events. StartCommunication starts a background thread that builds the client, registers
 * a handler for each server event, loads the config file (which also connects) and then pumps
 * ProcessEvents every 100 ms, sending a keepalive roughly every 30 seconds once logged in. The
 * public methods build requests such as login, table create, join and leave, invitations, chat and
 * object messages, and send them through the shared _sfs on the caller's thread. Replies come back
 * to the private On… handlers on the connection thread. These handlers update shared state: the
 * login and join flags, the owner list, UserInfo's buddy list, and local copies of buddy and user
 * variables. They then raise public events, some synchronously on that thread and others posted to
 * the WPF dispatcher. The expected call order is StartCommunication, then the Connection event,
 * then SendLogin, then room calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using BridgeBaron.Enum;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Network.DataTypes;
using BridgeBaron.ViewModels;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Core.Sockets;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Match;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Requests.Buddylist;
using Sfs2X.Requests.Game;
using Sfs2X.Util;
using Screen = System.Windows.Forms.Screen;

namespace BridgeBaron.Network
{
    /// <summary>
    /// The connection thread and UI callers both read and write the same state: _sfs, the login and
    /// join flags, the current table name and ownerList. JoinRoom, for example, sets _isJoining on
    /// the caller's thread, and handlers clear it on the connection thread.
    /// </summary>
    public class NetworkCommunicator
    {
        /// <summary>
        /// Sent as "v" in the login parameters. It is also passed as the third argument of each
        /// FindUsersRequest, which that API takes as the maximum number of results, so a change
        /// here affects both the login handshake and the size of user searches.
        /// </summary>
        private const int PROTOCOL_VERSION = 20;

        private static NetworkCommunicator _instance;
        public static NetworkCommunicator Instance
        {
            // The instance is created on the first read and kept for the life of the process. No
            // constructor is declared, so nothing connects until StartCommunication is called.
            get { return _instance ?? (_instance = new NetworkCommunicator()); }
        }

        /// <summary>
        /// Stays null until the connection thread runs DoSfsProcessMessages. Every send method and
        /// query below dereferences it, so they need StartCommunication to have run and that thread
        /// to have created the client. CreateRoom(model) reads it through Instance.
        /// </summary>
        public SmartFox _sfs;
        /// <summary>
        /// The thread that pumps SmartFox events. Every On… handler runs on it, so a handler that
        /// blocks stops the whole event flow.
        /// </summary>
        private Thread _tSfs;
        string _statusMessage = "";
        /// <summary>
        /// Set by a successful OnLogin and cleared by OnConnectionLost and OnLogout. The keepalive
        /// in the event loop is sent only while it is true.
        /// </summary>
        private bool _isLoggedIn = false;
        /// <summary>
        /// Guard for JoinRoom: while it is true, further join calls return at once. It is cleared
        /// by OnJoinRoom, OnJoinRoomError, OnAdminMessage, OnConnectionLost and OnLogout. A join
        /// that gets none of those replies therefore leaves later joins ignored.
        /// </summary>
        private bool _isJoining = false;
        /// <summary>
        /// Holds the joined table's name. OnJoinRoom sets it only when the local user has an sid
        /// variable; JoinRoom, LeaveRoom, connection loss and logout reset it to null.
        /// </summary>
        private String _sfsCurrentActiveRoom = null;
        /// <summary>
        /// Overwritten in OnUserVariablesUpdate by the sid of whichever user's update carried one,
        /// which need not be the local user.
        /// </summary>
        private int _sfsSid = 4;
        
        /// <summary>
        /// Recipient list for sendObjectMessageToOwner. On each room join and each room variable
        /// update it is rebuilt to hold the one room user whose id equals the room's "owner"
        /// variable. It is empty before the first join.
        /// </summary>
        private readonly List<User> ownerList = new List<User>();
        /// <summary>
        /// Counts the 100 ms passes of the connected event loop and drives the keepalive timing. It
        /// is static, but Instance creates only one object.
        /// </summary>
        static long _keepAliveTime = 1;

        /// <summary>
        /// Handed to the SmartFox constructor on the connection thread.
        /// </summary>
        private bool _debugFlag = false;

        /// <summary>
        /// Captured from the socket engine once the first connect has succeeded.
        /// </summary>
        private ISocketLayer _socket;

        #region Start Connection
        /// <summary>
        /// Returns at once: the connection is made on the new thread, and the Connection event
        /// reports the outcome. A second call starts another thread, which replaces _sfs with a new
        /// client.
        /// </summary>
        public void StartCommunication(bool bDebugFlag)
        {
            _debugFlag = false;

            _tSfs = new Thread(new ThreadStart(DoSfsProcessMessages));

            //Name and run as background service
            _tSfs.Name = "SFS connection thread";
            // Being a background thread lets the process exit while this thread is still looping,
            // including the endless wait for a connection that never succeeds.
            _tSfs.IsBackground = true;

            _tSfs.Start();
        }
        #endregion

        /// <summary>
        /// Body of the connection thread. It creates the client, registers every handler, loads the
        /// config and then pumps events until the connection ends. Every On… handler in this class
        /// is reached from the ProcessEvents calls below.
        /// </summary>
        private void DoSfsProcessMessages()
        {
            // The client is created here rather than in StartCommunication, so _sfs stays null
            // until this thread reaches this line.
            _sfs = new SmartFox(_debugFlag);

            //Kind of events you want to listen from sfs connection
            _sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            _sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            _sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
            _sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            _sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
            _sfs.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
            _sfs.AddEventListener(SFSEvent.PRIVATE_MESSAGE, OnPrivateMessage);

            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_MESSAGE, OnBuddyMessage);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_ADD, OnBuddyAdd);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_REMOVE, OnBuddyRemove);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_ERROR, OnBuddyError);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_LIST_INIT, OnBuddyListInit);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_BLOCK, OnBuddyBlock);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_ONLINE_STATE_UPDATE, OnBuddOnlineStateUpdate);
            _sfs.AddEventListener(SFSBuddyEvent.BUDDY_VARIABLES_UPDATE, OnBuddyVariableUpdate);
             
            _sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
            _sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinRoomError);
            _sfs.AddEventListener(SFSEvent.ROOM_CREATION_ERROR, OnCreateRoomError);

            _sfs.AddEventListener(SFSEvent.USER_ENTER_ROOM, OnUserEnterRoom);
            _sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
            _sfs.AddEventListener(SFSEvent.USER_COUNT_CHANGE, OnUserCountChange);

            _sfs.AddEventListener(SFSEvent.ROOM_ADD, OnRoomAdded);
            _sfs.AddEventListener(SFSEvent.ROOM_REMOVE, OnRoomDeleted);
            _sfs.AddEventListener(SFSEvent.ROOM_GROUP_SUBSCRIBE, OnRoomGroupSubscribe);

            _sfs.AddEventListener(SFSEvent.INVITATION, OnInvitation);
            _sfs.AddEventListener(SFSEvent.INVITATION_REPLY_ERROR, OnInvitationError);
            _sfs.AddEventListener(SFSEvent.INVITATION_REPLY, OnInvitationReply);


            _sfs.AddEventListener(SFSEvent.ROOM_VARIABLES_UPDATE, OnRoomVariableUpdate);
            _sfs.AddEventListener(SFSEvent.OBJECT_MESSAGE, OnObjectMessage);

            _sfs.AddEventListener(SFSEvent.ADMIN_MESSAGE, OnAdminMessage);
             
            _sfs.AddEventListener(SFSEvent.USER_VARIABLES_UPDATE, OnUserVariablesUpdate);
            _sfs.AddEventListener(SFSEvent.USER_FIND_RESULT, OnUserFindResult);

            //Kind of messages that you want to be caught
            _sfs.AddLogListener(LogLevel.DEBUG, OnDebugMessage);

            //Debug file os SFS connection config
            _sfs.LoadConfig(FileHelper.getSFSConfigFilePath(), true);

            //Try to connect every 100 msec

            bool RUN_FLAG = true;
            // First loop: waits for the connect that LoadConfig starts, because its true second
            // argument asks it to connect once the file is loaded. ProcessEvents delivers queued
            // events, including CONNECTION, on this thread. If the connect never succeeds, this
            // loop never ends.
            while (RUN_FLAG)
            {
                Thread.Sleep(100);
                _sfs.ProcessEvents();
                if (_sfs.IsConnected) RUN_FLAG = false;
            }

            // Read only after IsConnected turns true, when the socket engine has an open socket.
            _socket = _sfs.GetSocketEngine().Socket;

            // Second loop: runs for as long as the client reports a connection. Once that drops,
            // the loop ends and the thread exits, so no further events are pumped unless
            // StartCommunication runs again.
            while (_sfs.IsConnected)
            {
                // if we are running, loop forever processing whatever events are available
                Thread.Sleep(100);
                _sfs.ProcessEvents();

                // Example: counting from 1, the counter passes 300 after about 300 passes, roughly
                // 30 seconds at 100 ms each plus processing time. A keepalive is then sent and the
                // counter drops to 0, so the next one goes 301 passes later. The counter keeps
                // rising while logged out, so the first pass after login may send immediately.
                _keepAliveTime++;
                if (_keepAliveTime > 300 && _isLoggedIn)
                {
                    // send a keep alive to the server - let them know we are there
                    _keepAliveTime = 0;

                    SFSObject sfsObject = new SFSObject();
                    // Sent with an empty SFSObject; only the "keepalive" extension command name
                    // distinguishes it.
                    _sfs.Send(new ExtensionRequest("keepalive", sfsObject));
                }
            }
        }

        #region Send Message
        /// <summary>
        /// Sends a prepared request on the caller's thread; SendInvitation and BootPlayer route
        /// their requests through here.
        /// </summary>
        public void Send(IRequest request)
        {
            _sfs.Send(request);
        }
        public void SendPublicMessage(string message)
        {
            // Addressed to the last joined room; the null second argument attaches no extra
            // parameters.
            _sfs.Send(new PublicMessageRequest(message, null, _sfs.LastJoinedRoom));
        }

        public void SendPrivateMessage(string message, int recipientId, string recipientName)
        {
            _sfs.Send(new PrivateMessageRequest(message, recipientId));
        }

        public void SendModeratorMessage(string message)
        {
            // Sent as the "adminmessage" extension command with the text under "message".
            SFSObject outObj = new SFSObject();
            outObj.PutUtfString("message", message);

            _sfs.Send(new ExtensionRequest("adminmessage", outObj));
        }

        public void sendObjectMessageToOwner(SFSObject obj)
        {
            // Sends only while connected. Recipients are ownerList, so the message reaches whoever
            // OnJoinRoom or OnRoomVariableUpdate last found as owner, and nobody before the first
            // join.
            if ( _sfs.IsConnected )
                _sfs.Send(new ObjectMessageRequest(obj, _sfs.LastJoinedRoom, ownerList));
        }

        public void sendObjectMessageToAllPlayers(SFSObject obj)
        {
            // this is a way to send the object to the room.  players ONLY

            if (_sfs.IsConnected) {
                // The room's PlayerList is read when the request is built, so a joined room is
                // required.
                _sfs.Send(new ObjectMessageRequest(obj, _sfs.LastJoinedRoom,  _sfs.LastJoinedRoom.PlayerList));
            }
        }

        /// <summary>
        /// Wraps one user in a list so the same ObjectMessageRequest can address a single
        /// recipient. A null player returns before the connection check.
        /// </summary>
        public void sendObjectMessageToPlayer(SFSObject obj, User player)
        {
            if (player == null) return;

            var list = new List<User>(0) { player };

            if (_sfs.IsConnected)
            {
                _sfs.Send(new ObjectMessageRequest(obj, _sfs.LastJoinedRoom, list));
            }
        }
         
        /// <summary>
        /// Forwards the caller's object unchanged as the "updatestats" extension command.
        /// </summary>
        public void UpdateStats(SFSObject obj)
        {
            _sfs.Send(new ExtensionRequest("updatestats", obj));
        }
        #endregion

        #region My Stuffs
        /// <summary>
        /// Builds the login parameters: PROTOCOL_VERSION under "v", the OS version number and full
        /// version string, a platform flag, the primary screen bounds and a fixed model string. The
        /// reply arrives as LOGIN or LOGIN_ERROR and is handled by OnLogin or OnLoginError on the
        /// connection thread.
        /// </summary>
        public void SendLogin(string userName, string password, string zoneName, string osName)
        {
            SFSObject sfsObject = new SFSObject();
            sfsObject.PutInt("v", PROTOCOL_VERSION);
            sfsObject.PutUtfString("nuv", Environment.OSVersion.Version.ToString());
            sfsObject.PutBool("bb24windows", true);
            sfsObject.PutUtfString("nut", Environment.OSVersion.VersionString);
            // Rectangle.ToString produces text such as {X=0,Y=0,Width=1920,Height=1080}.
            sfsObject.PutUtfString("res", Screen.PrimaryScreen.Bounds.ToString());
            sfsObject.PutUtfString("model", "PC");

            _sfs.Send(new LoginRequest(userName, password, zoneName, sfsObject));
        }
        public string GetPlayerNameForSeat(int seat)
        {
            User user = GetUserBySeat(seat);

            // Returns an empty string rather than null when GetUserBySeat finds nobody.
            return user == null ? "" : user.Name;
        }
        /// <summary>
        /// Scans the last joined room's players for the first whose sid variable equals seat and
        /// who has no local "kibitz" property, and returns null when none matches. It needs a
        /// joined room and reads sid from each player it visits.
        /// </summary>
        public User GetUserBySeat(int seat)
        {
            foreach (User user in _sfs.LastJoinedRoom.PlayerList)
                if ((user.GetVariable("sid").GetIntValue() == seat) && (!user.Properties.ContainsKey("kibitz")))
                    return user;

            return null;
        }
        public void ResetWaitingPlayers()
        {
            // Removes the local "kibitz" property from every player in the last joined room, so
            // GetUserBySeat counts them again. Nothing is sent to the server.
            foreach (User user in _sfs.LastJoinedRoom.PlayerList)
                if (user.Properties.ContainsKey("kibitz"))
                    user.Properties.Remove("kibitz");
        }

        public int GetNumberOfPlayers()
        {
            // Counts every PlayerList entry, including players marked with "kibitz".
            return _sfs.LastJoinedRoom.PlayerList.Count;
        }

        public List<Buddy> FindBuddies()
        {
            // Returns the same buddy manager list as GetBuddies.
            return _sfs.BuddyManager.BuddyList;
        }
        public bool IsMyBuddy(int id)
        {
            // Both IsMyBuddy overloads ask the client's buddy manager, so their answers depend on
            // the buddy list that OnLogin requests after a successful login.
            return _sfs.BuddyManager.GetBuddyById(id) != null;
        }
        public bool IsMyBuddy(string name)
        {
            return _sfs.BuddyManager.GetBuddyByName(name) != null;
        }

        public List<User> GetUsers()
        {
            // Returns the client's user manager list; IsUserInRoom uses it to resolve names.
            return _sfs.UserManager.GetUserList();
        }

        public List<Buddy> GetBuddies()
        {
            return _sfs.BuddyManager.BuddyList;
        }

        public void FindUsers(string searchPattern)
        {
            // A null pattern becomes an empty one, the same search that OnLogin sends after login.
            // Results come back through OnUserFindResult and the UserListUpdated event, not as a
            // return value.
            MatchExpression exp = new MatchExpression("nn", StringMatch.CONTAINS, searchPattern ?? string.Empty);
            _sfs.Send(new FindUsersRequest(exp, null, PROTOCOL_VERSION));
        }
        public void JoinRoom(int roomId, int seatId, int? invitationId = null, bool isRejoin = false)
        {
            // Returns without sending while an earlier join is still pending. Otherwise it sends
            // the "jointablev2" extension with roomId under "tid", seatId under "sid" and, when
            // given, the invitation id under "inv". The answer arrives through OnJoinRoom or
            // OnJoinRoomError.
            if (_isJoining) return;
            _isJoining = true;
            // Cleared at once; OnJoinRoom sets it again when the join succeeds.
            _sfsCurrentActiveRoom = null;

            SFSObject sfsObject = new SFSObject();
            if (invitationId.HasValue)
                sfsObject.PutInt("inv", invitationId.Value);

            sfsObject.PutInt("tid", roomId);
            sfsObject.PutInt("sid", seatId);
            _sfs.Send(new ExtensionRequest("jointablev2", sfsObject));
        }
        public void LeaveRoom()
        {
            // The current table name is cleared before any reply arrives; the "leavetablev2"
            // extension goes with an empty payload.
            _sfsCurrentActiveRoom = null;

            SFSObject sfsObject = new SFSObject();
            _sfs.Send(new ExtensionRequest("leavetablev2", sfsObject));
        }
         
        public void CreateRoom(string roomName)
        {
            RoomSettings roomSettings = new RoomSettings(roomName);
            // Plain SmartFox room creation with default settings. The true argument asks for the
            // creator to be joined to the new room.
            _sfs.Send(new CreateRoomRequest(roomSettings, true));
        }

        public void CreateRoom(CreateTableViewModel model)
        {
            // Uses the local user's name as the first argument, so MySelf must exist, which
            // requires a logged-in client.
            CreateRoom(Instance._sfs.MySelf.Name, model);
        }

        public void CreateRoom(string roomName, CreateTableViewModel model)
        {
            // Builds a "createtablev2" extension request holding the table name (empty when null),
            // a max user count of 4, and 14 room variable descriptors under "variables". Each
            // descriptor carries name, value and the flags isPriv, isPers and isG. isPers and isG
            // are true throughout, and isPriv is false for the first four descriptors and true for
            // the other ten.
            SFSObject sfsObject = new SFSObject();

            if (model.TableName == null)
                sfsObject.PutUtfString("name", "");
            else
                sfsObject.PutUtfString("name", model.TableName);

            // A new SFSObject is created for each descriptor below before it is added, so no
            // descriptor object is reused.
            SFSArray lstAttributes = new SFSArray();

            #region Api1
            SFSObject attrib = new SFSObject();
            attrib.PutUtfString("name", "ssa");
            attrib.PutInt("value", 0);
            attrib.PutBool("isPriv", false);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            // "nsa", "esa" and "wsa" carry the model's player indexes unchanged, while "ssa" above
            // is fixed at 0.
            attrib = new SFSObject();
            attrib.PutUtfString("name", "nsa");
            attrib.PutInt("value", model.NPlayerIndex);
            attrib.PutBool("isPriv", false);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "esa");
            attrib.PutInt("value", model.EPlayerIndex);
            attrib.PutBool("isPriv", false);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "wsa");
            attrib.PutInt("value", model.WPlayerIndex);
            attrib.PutBool("isPriv", false);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "gt");
            // GameType and SkillLevel go out as the integer values of their enums.
            attrib.PutInt("value", (int)model.GameType);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);

            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "sl");
            attrib.PutInt("value", (int)model.SkillLevel);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "dd");
            // From here, boolean settings are written with PutBool, whereas the earlier values
            // used PutInt.
            attrib.PutBool("value", model.IsDoubleDummy);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "pr");
            attrib.PutBool("value", model.IsPractice);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "slam");
            attrib.PutBool("value", model.IsSlamDealsOnly);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "nsccfn");
            // The convention and signaling texts are copied from the model without conversion.
            attrib.PutUtfString("value", model.NSConventionCard);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "ewccfn");
            attrib.PutUtfString("value", model.EWConventionCard);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "nsscfn");
            attrib.PutUtfString("value", model.NSSignalingAgreement);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            attrib = new SFSObject();
            attrib.PutUtfString("name", "ewscfn");
            attrib.PutUtfString("value", model.EWSignalingAgreement);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);

            // Derived from GameType: TOURNAMENTS, and any value the switch does not list, leave an
            // empty string; DUPLICATE gives "Duplicate Score" and RUBBER gives "Rubber Score". The
            // result is sent as the "tn" descriptor.
            string strxscoringmode = string.Empty;

            switch (model.GameType)
            {
                case eGameType.TOURNAMENTS: strxscoringmode = "";           break;
                case eGameType.DUPLICATE: strxscoringmode = "Duplicate Score";  break;
                case eGameType.RUBBER:  strxscoringmode = "Rubber Score";   break;
            }

            attrib = new SFSObject();
            attrib.PutUtfString("name", "tn");
            attrib.PutUtfString("value", strxscoringmode);
            attrib.PutBool("isPriv", true);
            attrib.PutBool("isPers", true);
            attrib.PutBool("isG", true);
            lstAttributes.AddSFSObject(attrib);
            #endregion

            //SET ROOM MAX USERS AND ADD THE ARRAY OF ROOMVARIABLES TO THE SFSOBJECT
            sfsObject.PutInt("maxusers", 4);
            sfsObject.PutSFSArray("variables", lstAttributes);

            // The reply to this request is not handled in this method; a failure raised as
            // ROOM_CREATION_ERROR reaches OnCreateRoomError.
            _sfs.Send(new ExtensionRequest("createtablev2", sfsObject));
        }

        /// <summary>
        /// Invites userObject to roomId at inviteSeat, or at a substitute seat when inviteSeat is
        /// negative or already held by a non-kibitz player. A null user, or a room with no free
        /// seat, sends nothing. The request carries the target seat under "sid", the room under
        /// "rid" and the inviter's own sid under "fsid".
        /// </summary>
        public void SendInvitation(int inviteSeat, int roomId, object userObject)
        {
            if (userObject == null) return;

            int toSeat = inviteSeat;

            // CHECK THAT SEAT REQUESTED IS FREE OR FIND THE NEXT OPEN ONE
            bool isSeated = (GetUserBySeat(toSeat) != null);

            if ((toSeat < 0) || isSeated)
            {
                // assign a seat
                var freeSeats = new List<int>() { 0, 1, 2, 3 };
                int mySeat = -1;
                foreach (User user in _sfs.LastJoinedRoom.UserList)
                {
                    int seatnum = user.GetVariable("sid").GetIntValue();
                    if (freeSeats.Contains(seatnum))
                    {
                        freeSeats.Remove(seatnum);
                    }
                    if (user.IsItMe)
                    {
                        mySeat = seatnum;
                    }
                }
                // try and find suitable seat for invited user
                int newRequiredSeat = mySeat + 2;
                if (newRequiredSeat > 3)
                {
                    newRequiredSeat -= 4;
                }
                if (freeSeats.Contains(newRequiredSeat))
                {
                    toSeat = newRequiredSeat;
                } else
                {
                    // Otherwise takes the lowest remaining seat. For example, with the preferred
                    // seat 2 taken and free seats {1, 3}, the result is 1. With no free seat the
                    // result is -1, which the check below turns into a silent return.
                    if (freeSeats.Count > 0)
                    {
                        toSeat = freeSeats[0];
                    }
                    else
                    {
                        toSeat = -1;
                    }
                }
            }

            if (toSeat < 0)
            {
                return;
            }

            // Read from the local user's own sid variable, so the inviter must already carry one.
            int fromSeat = _sfs.MySelf.GetVariable("sid").GetIntValue();

            SFSObject iparams = new SFSObject();
            iparams.PutInt("sid", toSeat);
            iparams.PutInt("rid", roomId);
            iparams.PutInt("fsid", fromSeat);
            List<object> iuser = new List<object> { userObject };
            // In InviteUsersRequest, 40 is the number of seconds the invitee has to answer.
            // Replies arrive through OnInvitationReply or OnInvitationError.
            this.Send(new InviteUsersRequest(iuser, 40, iparams));
        }

        /// <summary>
        /// Sends the "bootplayerv2" extension with the target's id, taken from a Buddy or a User,
        /// under "pid". It is the id that goes out, not a seat. A non-null object of any other type
        /// sends -1, and null sends nothing.
        /// </summary>
        public void BootPlayer(object userObject)
        {
            int mySeat = -1;
            if (userObject is Buddy)
            {
                mySeat = (userObject as Buddy).Id;
            }
            if (userObject is User)
            {
                mySeat = (userObject as User).Id;
            }

            if (userObject != null)
            {
                SFSObject sfsObject = new SFSObject();
                sfsObject.PutInt("pid", mySeat);
                this.Send(new ExtensionRequest("bootplayerv2", sfsObject));
            }
        }
        /// <summary>
        /// Works in two steps. First it finds a user with this name in the global user list, where
        /// the last match wins. Then it checks by name that such a user is in the last joined room.
        /// It returns false when the name is unknown to the client or no room has been joined.
        /// </summary>
        public bool IsUserInRoom(string userName)
        {
            User user = null;

            foreach (var user1 in this.GetUsers())
            {
                if (userName == user1.Name)
                {
                    user = user1;
                }
            }
            if ((user != null) && (_sfs.LastJoinedRoom != null))
            {
                return _sfs.LastJoinedRoom.UserList.Any(user1 => user1.Name == user.Name);
            }
            return false;

        }

        private static string GetPlayerNameFromIndex(int index)
        {
            // Maps 0 to "human", 1 to "bot" and any other value to "buddy".
            return index == 0 ? "human" : index == 1 ? "bot" : "buddy";
        }

        public List<Room> GetCurrentRooms()
        {
            // Returns the client's full room list; OnRoomGroupSubscribe passes this whole list on.
            return _sfs.RoomManager.GetRoomList();
        }
        #endregion

        #region Event Raiser
        /// <summary>
        /// Every event below follows one pattern. A private delegate field backs the event, and the
        /// add and remove accessors combine or remove the handler and store the result with
        /// Interlocked.CompareExchange, retrying when another thread changed the field in between.
        /// Handlers can therefore be added or removed from any thread while the connection thread
        /// raises events.
        /// </summary>
        Action<ConnectionResponse> _connection;
        /// <summary>
        /// Raised by OnConnection on the connection thread for both success and failure. Handlers
        /// that touch the UI must marshal to it themselves.
        /// </summary>
        public event Action<ConnectionResponse> Connection
        {
            add
            {
                // Example of the retry: if another thread stores a new delegate after wasWired was
                // read, CompareExchange returns that newer value. It differs from expected, so the
                // loop combines again from it and no subscription is lost.
                Action<ConnectionResponse> wasWired = _connection;
                Action<ConnectionResponse> expected;
                do
                {
                    expected = wasWired;
                    Action<ConnectionResponse> wanted =
                        (Action<ConnectionResponse>) System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _connection, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<ConnectionResponse> wasWired = _connection;
                Action<ConnectionResponse> expected;
                do
                {
                    expected = wasWired;
                    Action<ConnectionResponse> wanted =
                        (Action<ConnectionResponse>) System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _connection, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<DebugMessage> _debugMessage;
        /// <summary>
        /// Fed by the DEBUG log listener and raised synchronously on the connection thread.
        /// </summary>
        public event Action<DebugMessage> DebugMessage
        {
            add
            {
                Action<DebugMessage> wasWired = _debugMessage;
                Action<DebugMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<DebugMessage> wanted =
                        (Action<DebugMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _debugMessage, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<DebugMessage> wasWired = _debugMessage;
                Action<DebugMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<DebugMessage> wanted =
                        (Action<DebugMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _debugMessage, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action _connectionLost;
        /// <summary>
        /// Raised on the connection thread after OnConnectionLost has cleared the login flag, the
        /// join guard and the current table name.
        /// </summary>
        public event Action ConnectionLost
        {
            add
            {
                Action wasWired = _connectionLost;
                Action expected;
                do
                {
                    expected = wasWired;
                    Action wanted =
                        (Action)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _connectionLost, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action wasWired = _connectionLost;
                Action expected;
                do
                {
                    expected = wasWired;
                    Action wanted =
                        (Action)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _connectionLost, wanted, expected);
                } while (wasWired != expected);
            }
        }
        Action<LoginResponse> _login;
        /// <summary>
        /// Raised for successful and failed logins alike. It is not raised if building the
        /// response, sending the follow-up requests or reading the login data throws.
        /// </summary>
        public event Action<LoginResponse> Login
        {
            add
            {
                Action<LoginResponse> wasWired = _login;
                Action<LoginResponse> expected;
                do
                {
                    expected = wasWired;
                    Action<LoginResponse> wanted =
                        (Action<LoginResponse>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _login, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<LoginResponse> wasWired = _login;
                Action<LoginResponse> expected;
                do
                {
                    expected = wasWired;
                    Action<LoginResponse> wanted =
                        (Action<LoginResponse>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _login, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<Error> _loginError;
        /// <summary>
        /// Raised by OnLoginError on the connection thread with the wrapped error.
        /// </summary>
        public event Action<Error> LoginError
        {
            add
            {
                Action<Error> wasWired = _loginError;
                Action<Error> expected;
                do
                {
                    expected = wasWired;
                    Action<Error> wanted =
                        (Action<Error>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _loginError, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<Error> wasWired = _loginError;
                Action<Error> expected;
                do
                {
                    expected = wasWired;
                    Action<Error> wanted =
                        (Action<Error>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _loginError, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action _logout;
        /// <summary>
        /// Raised after OnLogout clears the same state that a lost connection clears.
        /// </summary>
        public event Action Logout
        {
            add
            {
                Action wasWired = _logout;
                Action expected;
                do
                {
                    expected = wasWired;
                    Action wanted =
                        (Action)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _logout, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action wasWired = _logout;
                Action expected;
                do
                {
                    expected = wasWired;
                    Action wanted =
                        (Action)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _logout, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<RoomAddedMessage> _roomAdded;
        /// <summary>
        /// Raised synchronously on the connection thread with the added room wrapped in
        /// RoomAddedMessage.
        /// </summary>
        public event Action<RoomAddedMessage> RoomAdded
        {
            add
            {
                Action<RoomAddedMessage> wasWired = _roomAdded;
                Action<RoomAddedMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<RoomAddedMessage> wanted =
                        (Action<RoomAddedMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomAdded, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<RoomAddedMessage> wasWired = _roomAdded;
                Action<RoomAddedMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<RoomAddedMessage> wanted =
                        (Action<RoomAddedMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomAdded, wanted, expected);
                } while (wasWired != expected);
            }
        }
        Action<RoomAddedMessage> _roomDeleted;
        /// <summary>
        /// Uses the same RoomAddedMessage type as RoomAdded, here built from the removal event.
        /// </summary>
        public event Action<RoomAddedMessage> RoomDeleted
        {
            add
            {
                Action<RoomAddedMessage> wasWired = _roomDeleted;
                Action<RoomAddedMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<RoomAddedMessage> wanted =
                        (Action<RoomAddedMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomDeleted, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<RoomAddedMessage> wasWired = _roomDeleted;
                Action<RoomAddedMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<RoomAddedMessage> wanted =
                        (Action<RoomAddedMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomDeleted, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<List<Room>> _roomGroupSubscribe;
        /// <summary>
        /// Carries the client's whole room list at the time of the subscription, not only the rooms
        /// of the newly subscribed group.
        /// </summary>
        public event Action<List<Room>> RoomGroupSubscribe
        {
            add
            {
                Action<List<Room>> wasWired = _roomGroupSubscribe;
                Action<List<Room>> expected;
                do
                {
                    expected = wasWired;
                    Action<List<Room>> wanted =
                        (Action<List<Room>>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomGroupSubscribe, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<List<Room>> wasWired = _roomGroupSubscribe;
                Action<List<Room>> expected;
                do
                {
                    expected = wasWired;
                    Action<List<Room>> wanted =
                        (Action<List<Room>>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomGroupSubscribe, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<JoinRoomMessage> _roomJoined;
        /// <summary>
        /// Raised on the connection thread after ownerList and the current table name have been
        /// updated.
        /// </summary>
        public event Action<JoinRoomMessage> RoomJoined
        {
            add
            {
                Action<JoinRoomMessage> wasWired = _roomJoined;
                Action<JoinRoomMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<JoinRoomMessage> wanted =
                        (Action<JoinRoomMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomJoined, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<JoinRoomMessage> wasWired = _roomJoined;
                Action<JoinRoomMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<JoinRoomMessage> wanted =
                        (Action<JoinRoomMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomJoined, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _userEnteredRoom;
        /// <summary>
        /// UserEnteredRoom and UserExitRoom hand handlers the raw library event, posted to the UI
        /// dispatcher.
        /// </summary>
        public event Action<BaseEvent> UserEnteredRoom
        {
            add
            {
                Action<BaseEvent> wasWired = _userEnteredRoom;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userEnteredRoom, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _userEnteredRoom;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userEnteredRoom, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _userExitRoom;
        public event Action<BaseEvent> UserExitRoom
        {
            add
            {
                Action<BaseEvent> wasWired = _userExitRoom;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userExitRoom, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _userExitRoom;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userExitRoom, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<SFSObjectMessage> _objectMessage;
        /// <summary>
        /// Delivery waits until a first subscriber exists and keeps arrival order; see
        /// RaiseObjectMessage.
        /// </summary>
        public event Action<SFSObjectMessage> ObjectMessage
        {
            add
            {
                Action<SFSObjectMessage> wasWired = _objectMessage;
                Action<SFSObjectMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<SFSObjectMessage> wanted =
                        (Action<SFSObjectMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _objectMessage, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<SFSObjectMessage> wasWired = _objectMessage;
                Action<SFSObjectMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<SFSObjectMessage> wanted =
                        (Action<SFSObjectMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _objectMessage, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<SFSAdminMessage> _adminMessage;
        /// <summary>
        /// Posted to the UI dispatcher; the handler that raises it also releases the JoinRoom
        /// guard.
        /// </summary>
        public event Action<SFSAdminMessage> AdminMessage
        {
            add
            {
                Action<SFSAdminMessage> wasWired = _adminMessage;
                Action<SFSAdminMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<SFSAdminMessage> wanted =
                        (Action<SFSAdminMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _adminMessage, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<SFSAdminMessage> wasWired = _adminMessage;
                Action<SFSAdminMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<SFSAdminMessage> wanted =
                        (Action<SFSAdminMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _adminMessage, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _roomVariableChange;
        /// <summary>
        /// Posted to the UI dispatcher after ownerList has been rebuilt on the connection thread.
        /// </summary>
        public event Action<BaseEvent> RoomVariableChange
        {
            add
            {
                Action<BaseEvent> wasWired = _roomVariableChange;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomVariableChange, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _roomVariableChange;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _roomVariableChange, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<IEnumerable<User>> _userListUpdated;
        /// <summary>
        /// Carries the user list from a find-users reply and is raised on the connection thread.
        /// </summary>
        public event Action<IEnumerable<User>> UserListUpdated
        {
            add
            {
                Action<IEnumerable<User>> wasWired = _userListUpdated;
                Action<IEnumerable<User>> expected;
                do
                {
                    expected = wasWired;
                    Action<IEnumerable<User>> wanted =
                        (Action<IEnumerable<User>>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userListUpdated, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<IEnumerable<User>> wasWired = _userListUpdated;
                Action<IEnumerable<User>> expected;
                do
                {
                    expected = wasWired;
                    Action<IEnumerable<User>> wanted =
                        (Action<IEnumerable<User>>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userListUpdated, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<Buddy> _buddyAdded;
        /// <summary>
        /// Raised after the buddy has been appended to UserInfo's buddy list.
        /// </summary>
        public event Action<Buddy> BuddyAdded
        {
            add
            {
                Action<Buddy> wasWired = _buddyAdded;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyAdded, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<Buddy> wasWired = _buddyAdded;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyAdded, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action _buddyListInitialized;
        /// <summary>
        /// Has no Raise method; OnBuddyListInit invokes it directly after rebuilding UserInfo's
        /// list.
        /// </summary>
        public event Action BuddyListInitialized
        {
            add
            {
                Action wasWired = _buddyListInitialized;
                Action expected;
                do
                {
                    expected = wasWired;
                    Action wanted =
                        (Action)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyListInitialized, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action wasWired = _buddyListInitialized;
                Action expected;
                do
                {
                    expected = wasWired;
                    Action wanted =
                        (Action)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyListInitialized, wanted, expected);
                } while (wasWired != expected);
            }
        }


        Action<Buddy> _buddyOnlineUpdated;
        /// <summary>
        /// Raised with the event's buddy after the buddy manager's copy has received the new online
        /// value.
        /// </summary>
        public event Action<Buddy> BuddyOnlineUpdated
        {
            add
            {
                Action<Buddy> wasWired = _buddyOnlineUpdated;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyOnlineUpdated, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<Buddy> wasWired = _buddyOnlineUpdated;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyOnlineUpdated, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<VariableChangeEventArgs> _buddyVariableUpdated;
        /// <summary>
        /// Carries the buddy manager's entry rather than the event's copy, together with the names
        /// of the changed variables.
        /// </summary>
        public event Action<VariableChangeEventArgs> BuddyVariableUpdated
        {
            add
            {
                Action<VariableChangeEventArgs> wasWired = _buddyVariableUpdated;
                Action<VariableChangeEventArgs> expected;
                do
                {
                    expected = wasWired;
                    Action<VariableChangeEventArgs> wanted =
                        (Action<VariableChangeEventArgs>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyVariableUpdated, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<VariableChangeEventArgs> wasWired = _buddyVariableUpdated;
                Action<VariableChangeEventArgs> expected;
                do
                {
                    expected = wasWired;
                    Action<VariableChangeEventArgs> wanted =
                        (Action<VariableChangeEventArgs>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyVariableUpdated, wanted, expected);
                } while (wasWired != expected);
            }
        }


        Action<VariableChangeEventArgs> _userVariableUpdated;
        /// <summary>
        /// Carries the user manager's user of that name, which is null when the manager has none.
        /// </summary>
        public event Action<VariableChangeEventArgs> UserVariableUpdated
        {
            add
            {
                Action<VariableChangeEventArgs> wasWired = _userVariableUpdated;
                Action<VariableChangeEventArgs> expected;
                do
                {
                    expected = wasWired;
                    Action<VariableChangeEventArgs> wanted =
                        (Action<VariableChangeEventArgs>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userVariableUpdated, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<VariableChangeEventArgs> wasWired = _userVariableUpdated;
                Action<VariableChangeEventArgs> expected;
                do
                {
                    expected = wasWired;
                    Action<VariableChangeEventArgs> wanted =
                        (Action<VariableChangeEventArgs>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _userVariableUpdated, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<Buddy> _buddyRemoved;
        /// <summary>
        /// Raised after every UserInfo entry with that name has been removed.
        /// </summary>
        public event Action<Buddy> BuddyRemoved
        {
            add
            {
                Action<Buddy> wasWired = _buddyRemoved;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyRemoved, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<Buddy> wasWired = _buddyRemoved;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyRemoved, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<Buddy> _buddyBlocked;
        /// <summary>
        /// Raised without any change to UserInfo's list.
        /// </summary>
        public event Action<Buddy> BuddyBlocked
        {
            add
            {
                Action<Buddy> wasWired = _buddyBlocked;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyBlocked, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<Buddy> wasWired = _buddyBlocked;
                Action<Buddy> expected;
                do
                {
                    expected = wasWired;
                    Action<Buddy> wanted =
                        (Action<Buddy>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyBlocked, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _publicMessage;
        /// <summary>
        /// PublicMessage, PrivateMessage and BuddyMessage pass the raw library event, posted to the
        /// UI dispatcher.
        /// </summary>
        public event Action<BaseEvent> PublicMessage
        {
            add
            {
                Action<BaseEvent> wasWired = _publicMessage;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _publicMessage, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _publicMessage;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _publicMessage, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _privateMessage;
        public event Action<BaseEvent> PrivateMessage
        {
            add
            {
                Action<BaseEvent> wasWired = _privateMessage;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _privateMessage, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _privateMessage;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _privateMessage, wanted, expected);
                } while (wasWired != expected);
            }
        }
        Action<BaseEvent> _buddyMessage;
        public event Action<BaseEvent> BuddyMessage
        {
            add
            {
                Action<BaseEvent> wasWired = _buddyMessage;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyMessage, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _buddyMessage;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _buddyMessage, wanted, expected);
                } while (wasWired != expected);
            }
        }
        Action<SFSInvitationMessage> _invitation;
        /// <summary>
        /// Handlers get the event wrapped in SFSInvitationMessage, while InvitationError and
        /// InvitationReply get the raw event; all three are posted to the UI dispatcher.
        /// </summary>
        public event Action<SFSInvitationMessage> Invitation
        {
            add
            {
                Action<SFSInvitationMessage> wasWired = _invitation;
                Action<SFSInvitationMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<SFSInvitationMessage> wanted =
                        (Action<SFSInvitationMessage>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _invitation, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<SFSInvitationMessage> wasWired = _invitation;
                Action<SFSInvitationMessage> expected;
                do
                {
                    expected = wasWired;
                    Action<SFSInvitationMessage> wanted =
                        (Action<SFSInvitationMessage>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _invitation, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _invitationError;
        public event Action<BaseEvent> InvitationError
        {
            add
            {
                Action<BaseEvent> wasWired = _invitationError;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _invitationError, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _invitationError;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _invitationError, wanted, expected);
                } while (wasWired != expected);
            }
        }

        Action<BaseEvent> _invitationReply;
        public event Action<BaseEvent> InvitationReply
        {
            add
            {
                Action<BaseEvent> wasWired = _invitationReply;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Combine(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _invitationReply, wanted, expected);
                } while (wasWired != expected);
            }
            remove
            {
                Action<BaseEvent> wasWired = _invitationReply;
                Action<BaseEvent> expected;
                do
                {
                    expected = wasWired;
                    Action<BaseEvent> wanted =
                        (Action<BaseEvent>)System.Delegate.Remove(expected, value);
                    wasWired =
                        Interlocked.CompareExchange(ref _invitationReply, wanted, expected);
                } while (wasWired != expected);
            }
        }


        /// <summary>
        /// Dispatched raisers like this one post with BeginInvoke and return at once, so the
        /// handler runs later on the UI thread. The handler snapshot is taken when posting, so a
        /// handler removed after that still runs once. They need Application.Current to exist.
        /// </summary>
        void RaiseInvitation(SFSInvitationMessage evt)
        {
            var handler = _invitation;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evt)));
        }
        void RaiseInvitationError(BaseEvent evt)
        {
            var handler = _invitationError;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evt)));
        }
        void RaiseInvitationReply(BaseEvent evt)
        {
            var handler = _invitationReply;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evt)));
        }
        /// <summary>
        /// Direct raisers like this one call handlers synchronously on the connection thread. While
        /// a handler runs, ProcessEvents is blocked, and no other event or keepalive is handled.
        /// Copying the field to a local first means a removal after the null check cannot lead to a
        /// call through null.
        /// </summary>
        void RaiseConnection(ConnectionResponse response)
        {
            var handler = _connection;
            if (handler != null) handler(response);
        }
        void RaiseDebugMessage(DebugMessage message)
        {
            var handler = _debugMessage;
            if (handler != null) handler(message);
        }

        void RaiseConnectionLost()
        {
            var handler = _connectionLost;
            if (handler != null) handler();
        }
        void RaiseLogin(LoginResponse response)
        {
            var handler = _login;
            if (handler != null) handler(response);
        }

        void RaiseLoginError(Error error)
        {
            var handler = _loginError;
            if (handler != null) handler(error);
        }
        void RaiseLogout()
        {
            var handler = _logout;
            if (handler != null) handler();
        }
        void RaiseRoomAdded(RoomAddedMessage message)
        {
            var handler = _roomAdded;
            if (handler != null) handler(message);
        }
        void RaiseRoomGroupSubscribe(List<Room> list)
        {
            var handler = _roomGroupSubscribe;
            if (handler != null) handler(list);
        }
        void RaiseRoomDeleted(RoomAddedMessage message)
        {
            var handler = _roomDeleted;
            if (handler != null) handler(message);
        }
        void RaiseRoomJoined(JoinRoomMessage message)
        {
            var handler = _roomJoined;
            if (handler != null) handler(message);
        }
        void RaiseUserListUpdated(IEnumerable<User> list)
        {
            var handler = _userListUpdated;
            if (handler != null) handler(list);
        }
        void RaiseUserVariableUpdated(VariableChangeEventArgs evt)
        {
            var handler = _userVariableUpdated;
            if (handler != null) handler(evt);
        }
        void RaiseUserEnteredRoom(BaseEvent evn)
        {
            var handler = _userEnteredRoom;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evn)));
        }
        void RaiseUserExitRoom(BaseEvent evn)
        {
            var handler = _userExitRoom;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evn)));
        }
        void RaiseBuddyAdded(Buddy buddy)
        {
            var handler = _buddyAdded;
            if (handler != null) handler(buddy);
        }
        void RaiseBuddyRemoved(Buddy buddy)
        {
            var handler = _buddyRemoved;
            if (handler != null) handler(buddy);
        }
        void RaiseBuddyBlocked(Buddy buddy)
        {
            var handler = _buddyBlocked;
            if (handler != null) handler(buddy);
        }
        void RaiseBuddyOnlineUpdate(Buddy buddy)
        {
            var handler = _buddyOnlineUpdated;
            if (handler != null) handler(buddy);
        }
        void RaiseBuddyVariableUpdate(VariableChangeEventArgs buddy)
        {
            var handler = _buddyVariableUpdated;
            if (handler != null) handler(buddy);
        }
        /// <summary>
        /// The object messages still waiting for a handler, each after the one before it.
        /// </summary>
        Task _objectMessageDelivery = Task.FromResult(0);
        void RaiseObjectMessage(SFSObjectMessage message)
        {
            // Object messages are held until at least one ObjectMessage handler is subscribed,
            // with a check every 100 ms. This method runs on the connection thread inside
            // ProcessEvents, so the wait runs on a pool thread after the earlier messages': the
            // connection thread goes on pumping server events and keepalives, and the messages
            // keep their order. Once a handler exists, delivery goes to the UI thread like the
            // other dispatched events.
            _objectMessageDelivery = _objectMessageDelivery.ContinueWith(delegate
            {
                // Only the head of the chain holds a pool thread while it sleeps; later messages
                // wait behind it as pending continuations.
                while ((_objectMessage == null) || (_objectMessage.GetInvocationList().Length == 0))
                {
                    Thread.Sleep(100);
                }
                // The field is read again after the wait; if every handler is removed between the
                // check and this read, this message is not delivered.
                var handler = _objectMessage;
                if (handler != null)
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() => handler(message)));
            });
        }

        void RaiseAdminMessage(SFSAdminMessage message)
        {
            var handler = _adminMessage;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(message)));
        }
        void RaiseRoomVariableChanage(BaseEvent evn)
        {
            var handler = _roomVariableChange;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evn)));
        }
        void RaisePublicMessage(BaseEvent evt)
        {
            var handler = _publicMessage;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evt)));
        }
        void RaisePrivateMessage(BaseEvent evt)
        {
            var handler = _privateMessage;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evt)));
        }

        void RaiseBuddyMessage(BaseEvent evt)
        {
            var handler = _buddyMessage;
            if (handler != null)
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => handler(evt)));
        }

        #endregion

        #region Events

        private void OnConnection(BaseEvent evt)
        {
            var response = new ConnectionResponse(evt);
            // Only the status text is set here and the response forwarded; logging in is a
            // separate SendLogin call.
            if (response.Success)
            {
                _statusMessage = "SFS Connection successful!";
                
            }
            else
            {
                _statusMessage = "SFS Can't connect! Error:" + response.Message;
            }

            RaiseConnection(response);
        }

        private void OnDebugMessage(BaseEvent evt)
        {
            DebugMessage debugMessage = new DebugMessage(evt);
            // Each DEBUG log event overwrites the status text, so it often holds the latest
            // library log line rather than the last server outcome.
            _statusMessage = "SFS DEBUG: " + debugMessage.Message;

            RaiseDebugMessage(debugMessage);
        }

        private void OnConnectionLost(BaseEvent evt)
        {
            _statusMessage = "ERROR! ERROR! SFS Connection Lost!";
            // Clears the same three fields as OnLogout, so a later login starts with JoinRoom
            // unblocked, no current table and no keepalive until login succeeds.
            _isLoggedIn = false;
            _isJoining = false;
            _sfsCurrentActiveRoom = null;

            RaiseConnectionLost();
        }

        private void OnLogin(BaseEvent evt)
        {
            try
            {
                // On success, marks the client logged in and at once asks for the buddy list
                // (answered by OnBuddyListInit) and for users matching an empty pattern (answered
                // by OnUserFindResult). It then stores the "ip" string from the login data through
                // UserInfo. Any exception, including one thrown by a Login handler, is caught and
                // only recorded in the status text.
                LoginResponse retVal = new LoginResponse(evt);
                if (!retVal.Success)
                {
                    _statusMessage = retVal.Message;
                }
                else
                {
                    _isLoggedIn = true;
                    _statusMessage = "Logged in successfully";

                    // initialize buddy list
                    _sfs.Send(new InitBuddyListRequest());
                    
                    // find all users
                    var exp = new MatchExpression("nn", StringMatch.CONTAINS, string.Empty);
                    _sfs.Send(new FindUsersRequest(exp, null, PROTOCOL_VERSION));

                    // Expects the event parameters to hold an SFSObject under "data" with an "ip"
                    // string; a missing entry throws into the catch below, and Login is then not
                    // raised.
                    var result = (SFSObject)evt.Params["data"];
                    UserInfo.Instance.SetMyPublicIp(result.GetUtfString("ip"));
                }

                RaiseLogin(retVal);
            }
            catch (Exception ex)
            {
                _statusMessage = "Exception handling login request: " + ex.Message + " " + ex.StackTrace;
            }
        }

        public void OnLoginError(BaseEvent evt)
        {
            // Wraps the event as Error, records its message and raises LoginError on the
            // connection thread.
            Error retVal = new Error(evt);
            _statusMessage = "Login error: " + retVal.Message;
            RaiseLoginError(retVal);
        }

        // Log user out
        private void OnLogout(BaseEvent evt)
        {
            _statusMessage = "OnLogout";
            _isLoggedIn = false;
            _isJoining = false;
            _sfsCurrentActiveRoom = null;

            RaiseLogout();
        }
        
        private void OnUserFindResult(BaseEvent evt)
        {
            // Casts the "users" parameter to List<User> and passes it on unchanged.
            var users = (List<User>)evt.Params["users"];

            RaiseUserListUpdated(users);
        }
        // onJoinRoomError
        public void OnJoinRoomError(BaseEvent evt)
        {
            // Releases the JoinRoom guard, then shows a modal message box from the connection
            // thread, so event processing and keepalives wait until it is closed.
            _isJoining = false;
            var message = new Error(evt);
            _statusMessage = "Join Room error: " + message.Message;
            MessageBox.Show(_statusMessage);
        }
        
        // onJoinRoom
        private void OnJoinRoom(BaseEvent evt)
        {
            // Releases the JoinRoom guard, then builds JoinRoomMessage from the local user's sid
            // and from whether the room's "owner" variable equals the local user's id. ownerList
            // is rebuilt before RoomJoined is raised, so handlers can message the owner straight
            // away.
            _isJoining = false;

            var joinRoomMessage = new JoinRoomMessage(evt, _sfs.MySelf.GetVariable("sid").GetIntValue(), _sfs.LastJoinedRoom.GetVariable("owner").GetIntValue() == _sfs.MySelf.Id);
            if (_sfs.MySelf.ContainsVariable("sid"))
                _sfsCurrentActiveRoom = joinRoomMessage.table.TableName;
            ownerList.Clear();
            ownerList.Add(_sfs.LastJoinedRoom.GetUserById(_sfs.LastJoinedRoom.GetVariable("owner").GetIntValue()));

            RaiseRoomJoined(joinRoomMessage);
        }
        #endregion

        private void OnInvitation(BaseEvent evt)
        {
            RaiseInvitation(new SFSInvitationMessage(evt));
        }

        private void OnInvitationError(BaseEvent evt)
        {
            RaiseInvitationError(evt);
        }

        private void OnInvitationReply(BaseEvent evt)
        {
            RaiseInvitationReply(evt);
        }

        private void OnPublicMessage(BaseEvent evt)
        {
            RaisePublicMessage(evt);
        }

        private void OnPrivateMessage(BaseEvent evt)
        {
            RaisePrivateMessage(evt);
        }

        private void OnBuddyMessage(BaseEvent evt)
        {
            RaiseBuddyMessage(evt);
        }
        private void OnBuddyAdd(BaseEvent evt)
        {
            // Runs on the connection thread, so UserInfo.BuddyList is changed from that thread;
            // the entry is a new UserViewModel built from the library's Buddy.
            _statusMessage = "Buddy was added: " + evt.Params["buddy"];
            // The table list's buddy filters read UserInfo's list, so the buddy joins it too.
            UserInfo.Instance.BuddyList.Add(new UserViewModel((Buddy)evt.Params["buddy"]));
            RaiseBuddyAdded((Buddy)evt.Params["buddy"]);
        }

        private void OnBuddyRemove(BaseEvent evt)
        {
            _statusMessage = "Buddy was removed: " + evt.Params["buddy"];
            // Removes every UserInfo entry with the buddy's name, including duplicates.
            UserInfo.Instance.BuddyList.RemoveAll(it => it.Name == ((Buddy)evt.Params["buddy"]).Name);
            RaiseBuddyRemoved((Buddy)evt.Params["buddy"]);
        }

        private void OnBuddyBlock(BaseEvent evt)
        {
            _statusMessage = "Buddy was blocked: " + evt.Params["buddy"];
            RaiseBuddyBlocked((Buddy)evt.Params["buddy"]);
        }

        private void OnBuddyError(BaseEvent evt)
        {
            // Only recorded in the status text; no event is raised.
            _statusMessage = "Buddy error: " + evt.Params["errorMessage"];
        }

        private void OnBuddyListInit(BaseEvent evt)
        {
            var info = UserInfo.Instance;
            // Cleared first so that a repeated initialisation rebuilds the list instead of
            // appending to it; each library buddy becomes a new UserViewModel.
            info.BuddyList.Clear();
            foreach (var buddy in _sfs.BuddyManager.BuddyList)
            {
                info.BuddyList.Add(new UserViewModel(buddy));
            }

            var handler = _buddyListInitialized;
            if (handler != null) handler();
        }

        private void OnBuddOnlineStateUpdate(BaseEvent evt)
        {
            var buddy = (Buddy)evt.Params["buddy"];
            // A null buddy returns without raising anything. Otherwise the event's online state is
            // set on the buddy manager's entry of the same name, under the variable name shown, so
            // GetBuddies reflects it before handlers run.
            if (buddy == null) return;

            var myBuddy =_sfs.BuddyManager.GetBuddyByName(buddy.Name);
            myBuddy.SetVariable(new SFSBuddyVariable("$__BV_ONLINE__", buddy.IsOnline));
            
            RaiseBuddyOnlineUpdate((Buddy)evt.Params["buddy"]);
        }

        private void OnBuddyVariableUpdate(BaseEvent evt)
        {
            var buddy = (Buddy)evt.Params["buddy"];
            if (buddy == null) return;

            // For each changed name, the value is taken from the event's buddy and set on the
            // manager's entry found by name. "changedVars" is cast to List<string> here.
            var myBuddy = _sfs.BuddyManager.GetBuddyByName(buddy.Name);
            var changedVars = (List<string>)evt.Params["changedVars"];
            foreach (var changedVar in changedVars)
            {
                myBuddy.SetVariable(new SFSBuddyVariable(changedVar, ((UserVariable) buddy.GetVariable(changedVar)).Value));
                
            }
            var vars = new VariableChangeEventArgs(myBuddy, changedVars);
            RaiseBuddyVariableUpdate(vars);
        }
        // onCreateRoomError
        private void OnCreateRoomError(BaseEvent evt)
        {
            // Reads "errorMessage", then shows a modal box from the connection thread, which
            // blocks event processing until it is closed. No event is raised and the join guard is
            // left as it is.
            string message = (string)evt.Params["errorMessage"];
            _statusMessage = "Room creation error; the following error occurred: " + message;
            
            MessageBox.Show(_statusMessage);
        }
        
        // onRoomVariableUpdate
        private void OnRoomVariableUpdate(BaseEvent evt)
        {
            // ownerList is rebuilt on every room variable update while a room is joined, so
            // owner-addressed object messages follow the current "owner" variable; with no joined
            // room it is left unchanged.
            if (_sfs.LastJoinedRoom != null)
            {
                ownerList.Clear();
                ownerList.Add(_sfs.LastJoinedRoom.GetUserById(_sfs.LastJoinedRoom.GetVariable("owner").GetIntValue()));
            }
            RaiseRoomVariableChanage(evt);
        }

        private void OnUserEnterRoom(BaseEvent evt)
        {
            RaiseUserEnteredRoom(evt);
        }
        private void OnUserLeaveRoom(BaseEvent evt)
        {
            RaiseUserExitRoom(evt);
        }
        private void OnUserCountChange(BaseEvent evt)
        {
        }
        private void OnRoomAdded(BaseEvent evt)
        {
            var message = new RoomAddedMessage(evt);

            RaiseRoomAdded(message);
        }
        private void OnRoomDeleted(BaseEvent evt)
        {
            var message = new RoomAddedMessage(evt);

            RaiseRoomDeleted(message);
        }
        private void OnRoomGroupSubscribe(BaseEvent evt)
        {
            // Ignores the event's own data and raises the client's full room list.
            List<Room> list = this.GetCurrentRooms();
            RaiseRoomGroupSubscribe(list);
        }

        private void OnObjectMessage(BaseEvent evt)
        {
            // Wrapped here on the connection thread; RaiseObjectMessage keeps the order across
            // messages.
            var message = new SFSObjectMessage(evt); 
            RaiseObjectMessage(message);
        }

        private void OnAdminMessage(BaseEvent evt)
        {
            // An admin message also ends a pending join, so JoinRoom accepts calls again after one
            // arrives.
            _isJoining = false;
            var message = new SFSAdminMessage(evt);
            RaiseAdminMessage(message);
        }

        private void OnUserVariablesUpdate(BaseEvent evt)
        {
            var user = (User)evt.Params["user"];

            // Any user's update that carries sid overwrites _sfsSid, whoever that user is.
            if (user.ContainsVariable("sid")) 
                _sfsSid = user.GetVariable("sid").GetIntValue();

            _statusMessage = "Got a 'OnUserVariablesUpdate', updaing user info";
            
            var paramUser = (User)evt.Params["user"];
            // The user manager's entry of that name receives the new values. When no such entry
            // exists, the values are not copied, but the changed names are still collected and
            // passed on.
            var myUser = _sfs.UserManager.GetUserByName(paramUser.Name);
            var changedVarNames = (ArrayList)evt.Params["changedVars"];
            
            // The four counters stay 0 unless their name is among the changed variables. Example:
            // changedVars ["iw", "rl"] sets impsWon and rubbersLost from the event's user and
            // leaves impsLost and rubbersWon at 0.
            var impsLost = 0;
            var impsWon = 0;
            var rubbersLost = 0;
            var rubbersWon = 0;
            var changedVarNames1 = new List<string>();
            for (int var_idx = 0; var_idx < changedVarNames.Count; var_idx++)
            {
                var changedVarName = (string)changedVarNames[var_idx];
                if (myUser != null) myUser.SetVariable(new SFSUserVariable(changedVarName, ((UserVariable)paramUser.GetVariable(changedVarName)).Value));
                changedVarNames1.Add(changedVarName);
                switch (changedVarName)
                {
                    case "iw":
                        impsWon = paramUser.GetVariable(changedVarName).GetIntValue();
                        break;
                    case "il":
                        impsLost = paramUser.GetVariable(changedVarName).GetIntValue();
                        break;
                    case "rw":
                        rubbersWon = paramUser.GetVariable(changedVarName).GetIntValue();
                        break;
                    case "rl":
                        rubbersLost = paramUser.GetVariable(changedVarName).GetIntValue();
                        break;
                }
            }
            var vars = new VariableChangeEventArgs(myUser, changedVarNames1);
            
            // UserVariableUpdated is raised before mUpdateUserInfo receives the counters.
            RaiseUserVariableUpdated(vars);
            mUpdateUserInfo(paramUser.Name, impsLost, impsWon, rubbersLost, rubbersWon);
        }

        private void LogoutSocketLost()
        {
            // Does nothing when already disconnected. Otherwise it sends the "leavetable"
            // extension (not the "leavetablev2" that LeaveRoom uses), then a logout request, then
            // disconnects, all in that order on the one connection.
            if (!_sfs.IsConnected) return;

            SFSObject sfsObject = new SFSObject();
            _sfs.Send(new ExtensionRequest("leavetable", sfsObject));

            _sfs.Send(new LogoutRequest());
            _sfs.Disconnect();
        }

        #region PRIVATE
        void mChangeWindowState(bool state)
        {
        }
        void mUpdateUserInfo(string name, int impsLost, int impsWon, int rubbersLost, int rubbersWon)
        {
        }

        #endregion
    }
}
