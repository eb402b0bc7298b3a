// Stand-in for the game server client library's entities (Sfs2X.Entities and its Data, Variables
// and Match namespaces). Users, rooms and buddies are the zone's own objects, shared within the
// process.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public interface User
    {
        int Id { get; }
        string Name { get; }
        bool IsItMe { get; }
        /// <summary>Values the client keeps on the user for itself; the zone never reads them.</summary>
        Dictionary<string, object> Properties { get; }
        bool ContainsVariable(string name);
        UserVariable GetVariable(string name);
        void SetVariable(UserVariable variable);
    }

    public interface Room
    {
        int Id { get; }
        string Name { get; }
        List<User> UserList { get; }
        List<User> PlayerList { get; }
        Variable GetVariable(string name);
        User GetUserById(int id);
    }

    public interface Buddy
    {
        int Id { get; }
        string Name { get; }
        bool IsOnline { get; }
        bool IsBlocked { get; }
        Variable GetVariable(string name);
        void SetVariable(Variable variable);
    }

    public class SFSUser : User
    {
        private readonly Dictionary<string, UserVariable> _variables = new Dictionary<string, UserVariable>();

        internal SFSUser(int id, string name, SmartFox client)
        {
            Id = id;
            Name = name;
            Client = client;
        }

        internal SmartFox Client { get; private set; }
        public int Id { get; private set; }
        public string Name { get; private set; }
        public bool IsItMe { get { return Client.MySelf == this; } }
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public bool ContainsVariable(string name)
        {
            lock (_variables) return _variables.ContainsKey(name);
        }

        public UserVariable GetVariable(string name)
        {
            UserVariable variable;
            lock (_variables) return _variables.TryGetValue(name, out variable) ? variable : null;
        }

        public void SetVariable(UserVariable variable)
        {
            lock (_variables) _variables[variable.Name] = variable;
        }
    }

    /// <summary>A table of the zone. Every user in it sits at a seat, so its players are its users.</summary>
    public class SFSRoom : Room
    {
        private readonly Dictionary<string, Variable> _variables = new Dictionary<string, Variable>();
        internal readonly List<SFSUser> Users = new List<SFSUser>();

        internal SFSRoom(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public List<User> UserList { get { lock (Zone.Sync) return Users.ToList<User>(); } }
        public List<User> PlayerList { get { return UserList; } }

        public Variable GetVariable(string name)
        {
            Variable variable;
            lock (Zone.Sync) return _variables.TryGetValue(name, out variable) ? variable : null;
        }

        internal void SetVariable(string name, object value)
        {
            _variables[name] = new SFSRoomVariable(name, value);
        }

        public User GetUserById(int id)
        {
            return UserList.FirstOrDefault(u => u.Id == id);
        }
    }

    /// <summary>
    /// An entry of a user's buddy list, kept by the zone: the buddy's user id from the last login,
    /// the online state in the "$__BV_ONLINE__" variable, and the "$"-named copies of the buddy's
    /// statistics.
    /// </summary>
    public class SFSBuddy : Buddy
    {
        private readonly Dictionary<string, Variable> _variables = new Dictionary<string, Variable>();

        internal SFSBuddy(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; internal set; }
        public string Name { get; private set; }
        public bool IsBlocked { get; internal set; }

        public bool IsOnline
        {
            get
            {
                var online = GetVariable("$__BV_ONLINE__");
                return online != null && online.GetBoolValue();
            }
        }

        public Variable GetVariable(string name)
        {
            Variable variable;
            lock (_variables) return _variables.TryGetValue(name, out variable) ? variable : null;
        }

        public void SetVariable(Variable variable)
        {
            lock (_variables) _variables[variable.Name] = variable;
        }
    }

    public class Invitation
    {
        internal Invitation(int id, User inviter, SFSObject parameters)
        {
            Id = id;
            Inviter = inviter;
            Params = parameters;
        }

        public int Id { get; private set; }
        public User Inviter { get; private set; }
        public SFSObject Params { get; private set; }
    }
}

namespace Sfs2X.Entities.Variables
{
    public interface Variable
    {
        string Name { get; }
        object Value { get; }
        int GetIntValue();
        bool GetBoolValue();
        string GetStringValue();
    }

    public interface UserVariable : Variable
    {
    }

    public abstract class BaseVariable : Variable
    {
        protected BaseVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
        public int GetIntValue() { return Convert.ToInt32(Value); }
        public bool GetBoolValue() { return Convert.ToBoolean(Value); }
        public string GetStringValue() { return Convert.ToString(Value); }
    }

    public class SFSUserVariable : BaseVariable, UserVariable
    {
        public SFSUserVariable(string name, object value) : base(name, value) { }
    }

    public class SFSBuddyVariable : SFSUserVariable
    {
        public SFSBuddyVariable(string name, object value) : base(name, value) { }
    }

    public class SFSRoomVariable : BaseVariable
    {
        public SFSRoomVariable(string name, object value) : base(name, value) { }
    }
}

namespace Sfs2X.Entities.Data
{
    public class SFSObject
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public void PutBool(string key, bool value) { _data[key] = value; }
        public void PutInt(string key, int value) { _data[key] = value; }
        public void PutUtfString(string key, string value) { _data[key] = value; }
        public void PutSFSArray(string key, SFSArray value) { _data[key] = value; }

        public int GetInt(string key) { return Convert.ToInt32(Get(key)); }
        public string GetUtfString(string key) { return Get(key) as string; }
        internal SFSArray GetSFSArray(string key) { return Get(key) as SFSArray; }

        internal object Get(string key)
        {
            object value;
            return _data.TryGetValue(key, out value) ? value : null;
        }
    }

    public class SFSArray
    {
        internal readonly List<SFSObject> Items = new List<SFSObject>();

        public void AddSFSObject(SFSObject value) { Items.Add(value); }
    }
}

namespace Sfs2X.Entities.Match
{
    /// <summary>Only the CONTAINS condition is had.</summary>
    public sealed class StringMatch
    {
        public static readonly StringMatch CONTAINS = new StringMatch();
        private StringMatch() { }
    }

    public class MatchExpression
    {
        private readonly string _varName;
        private readonly string _value;

        /// <summary>
        /// The condition argument is ignored in this stub. Every expression tests whether the named
        /// user variable's string value contains the given text, while the library applies the
        /// condition it is given.
        /// </summary>
        public MatchExpression(string varName, StringMatch condition, string value)
        {
            _varName = varName;
            _value = value;
        }

        internal bool Matches(User user)
        {
            var variable = user.GetVariable(_varName);
            return variable != null && variable.GetStringValue().Contains(_value);
        }
    }
}
