using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// A data object another player at the table sent.
    /// </summary>
    public class SFSObjectMessage
    {
        public User sender { get; private set; }
        public SFSObject message { get; private set; }

        public SFSObjectMessage(BaseEvent evt)
        {
            sender = evt.Params["sender"] as User;
            message = evt.Params["message"] as SFSObject;
        }
    }
}
