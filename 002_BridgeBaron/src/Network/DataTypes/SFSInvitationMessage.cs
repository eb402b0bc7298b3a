using Sfs2X.Core;
using Sfs2X.Entities;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// An invitation to a seat at a table: who invites, the table ("rid") and the seat ("sid"),
    /// as NetworkCommunicator.SendInvitation puts them.
    /// </summary>
    public class SFSInvitationMessage
    {
        public Invitation invitation { get; private set; }
        public string name { get; private set; }
        public int rid { get; private set; }
        public int sid { get; private set; }

        public SFSInvitationMessage(BaseEvent evt)
        {
            invitation = (Invitation)evt.Params["invitation"];
            name = invitation.Inviter.Name;
            rid = invitation.Params.GetInt("rid");
            sid = invitation.Params.GetInt("sid");
        }
    }
}
