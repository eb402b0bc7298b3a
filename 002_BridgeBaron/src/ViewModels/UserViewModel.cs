/*
 * Presents a networked player to the UI from one of two server objects, either a `Buddy` from the
 * buddy list or a plain `User`. Each property reads the buddy when one was given and otherwise
 * reads the user. The buddy variables carry a "$" prefix and are cast to `UserVariable`, while the
 * user variables are read directly. An instance made with the parameterless constructor wraps
 * neither, so its identity and statistics properties need one of the other constructors.
 */
using System;
using Sfs2X.Entities;
using BridgeBaron.Network;
using BridgeBaron.Models;
using Sfs2X.Entities.Variables;

namespace BridgeBaron.ViewModels
{
    public class UserViewModel : BaseModel
    {
        private Buddy _buddy { get; set; }
        private User _user { get; set; }

        public int Id
        {
            get { return _buddy != null ? _buddy.Id : _user.Id; }
        }

        public String Name
        {
            get { return _buddy != null ? _buddy.Name : _user.Name; }
        }

        public int RubbersWon
        {
            get { return _buddy != null ? ((UserVariable)_buddy.GetVariable("$rw")).GetIntValue() : _user.GetVariable("rw").GetIntValue(); }
        }

        public int RubbersLost
        {
            get { return _buddy != null ? ((UserVariable)_buddy.GetVariable("$rl")).GetIntValue() : _user.GetVariable("rl").GetIntValue(); }
        }

        public int ImPsWon
        {
            get { return _buddy != null ? ((UserVariable)_buddy.GetVariable("$iw")).GetIntValue() : _user.GetVariable("iw").GetIntValue(); }
        }

        public int ImPsLost
        {
            get { return _buddy != null ? ((UserVariable)_buddy.GetVariable("$il")).GetIntValue() : _user.GetVariable("il").GetIntValue(); }
        }

        public bool IsBuddy
        {
            get 
            { 
                // A buddy is a buddy by definition, while a plain user is checked by name against
                // the local buddy list through `NetworkCommunicator`.
                return _buddy != null ||
                    (_user != null && NetworkCommunicator.Instance.IsMyBuddy(_user.Name));
            }
        }


        public bool IsOnline
        {
            get 
            {
                if (_buddy != null)
                    return _buddy.IsOnline;
                // A user without the "__BV_ONLINE__" variable counts as offline, rather than
                // causing a null dereference.
                if (_user.GetVariable("__BV_ONLINE__")!=null)
                    return _user.GetVariable("__BV_ONLINE__").GetBoolValue();
                return false;
            }
        }

        public bool IsBlocked 
        {
            // Only buddy-list entries carry a blocked flag, so a plain user is never reported as
            // blocked.
            get { return _buddy != null && _buddy.IsBlocked; }
        }


        public UserViewModel() : base()
        {
        }

        public UserViewModel(Buddy buddy) : base()
        {
            _buddy = buddy;
        }

        public UserViewModel(User user)
            : base()
        {
            _user = user;
        }

        /// <summary>
        /// Returns the wrapped server object, preferring the buddy; callers must test its type to
        /// tell a `Buddy` from a `User`.
        /// </summary>
        public object GetObject()
        {
            if (_buddy != null)
            {
                return _buddy;
            }
            else
            {
                return _user;
            }
        }
    }
}
