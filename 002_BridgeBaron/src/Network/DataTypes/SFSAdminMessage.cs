using Sfs2X.Core;
using Sfs2X.Entities.Data;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// A notice from the server's administrator: its text and the id of the notice ("id" in the
    /// message data, 0 when absent).
    /// </summary>
    public class SFSAdminMessage
    {
        public string message { get; private set; }
        public int messageID { get; private set; }

        public SFSAdminMessage(BaseEvent evt)
        {
            message = evt.Params["message"] as string;
            var data = evt.Params["data"] as SFSObject;
            if (data != null)
                messageID = data.GetInt("id");
        }
    }
}
