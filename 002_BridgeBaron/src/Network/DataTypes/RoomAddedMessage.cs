using Sfs2X.Core;
using Sfs2X.Entities;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// A room the server added or removed.
    /// </summary>
    public class RoomAddedMessage
    {
        public Room Room { get; private set; }

        public RoomAddedMessage(BaseEvent evt)
        {
            Room = (Room)evt.Params["room"];
        }
    }
}
