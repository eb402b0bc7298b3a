using BridgeBaron.Models;
using Sfs2X.Core;
using Sfs2X.Entities;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// A table this player joined: the table, the seat taken and whether this player owns the
    /// table and so runs its game.
    /// </summary>
    public class JoinRoomMessage
    {
        public Table table { get; private set; }
        public int AtSeat { get; private set; }
        public bool Master { get; private set; }

        public JoinRoomMessage(BaseEvent evt, int atSeat, bool master)
        {
            table = new Table((Room)evt.Params["room"]);
            AtSeat = atSeat;
            Master = master;
        }
    }
}
