using System.Linq;
using Sfs2X.Entities;

namespace BridgeBaron.Models
{
    /// <summary>
    /// A table of the online lobby, read from its server room and the room's variables: the seat
    /// settings "nsa", "esa", "ssa", "wsa" (0 any player, 1 computer, 2 buddies of the owner), the
    /// game type "gt", the practice "pr" and slam deals "slam" flags, the owner's user id "owner"
    /// and address "ip". A seat shows the name of the user sitting there, "bot" for a computer
    /// seat, or nothing; a seat is open (IsNsa...) when it shows nothing.
    /// </summary>
    public class Table
    {
        public Room SfsRoom { get; private set; }
        public string TableName { get; private set; }

        public int Nsa { get; private set; }
        public int Esa { get; private set; }
        public int Ssa { get; private set; }
        public int Wsa { get; private set; }
        public int Gt { get; private set; }
        public bool IsPr { get; private set; }
        public bool IsSlam { get; private set; }
        public int OwnerId { get; private set; }
        public string TableIp { get; private set; }

        public string NorthPlayerName { get; private set; }
        public string EastPlayerName { get; private set; }
        public string SouthPlayerName { get; private set; }
        public string WestPlayerName { get; private set; }

        public bool IsNsa { get { return NorthPlayerName.Length == 0; } }
        public bool IsEsa { get { return EastPlayerName.Length == 0; } }
        public bool IsSsa { get { return SouthPlayerName.Length == 0; } }
        public bool IsWsa { get { return WestPlayerName.Length == 0; } }

        public string North { get { return NorthPlayerName; } }
        public string East { get { return EastPlayerName; } }
        public string South { get { return SouthPlayerName; } }
        public string West { get { return WestPlayerName; } }

        public Table(Room room)
        {
            SfsRoom = room;
            TableName = room.Name;
            Nsa = IntVariable("nsa");
            Esa = IntVariable("esa");
            Ssa = IntVariable("ssa");
            Wsa = IntVariable("wsa");
            Gt = IntVariable("gt");
            IsPr = room.GetVariable("pr").GetBoolValue();
            IsSlam = room.GetVariable("slam").GetBoolValue();
            OwnerId = IntVariable("owner");
            TableIp = room.GetVariable("ip").GetStringValue();

            NorthPlayerName = PlayerName(Player.NORTH, Nsa);
            EastPlayerName = PlayerName(Player.EAST, Esa);
            SouthPlayerName = PlayerName(Player.SOUTH, Ssa);
            WestPlayerName = PlayerName(Player.WEST, Wsa);
        }

        private int IntVariable(string name)
        {
            return SfsRoom.GetVariable(name).GetIntValue();
        }

        private string PlayerName(int seat, int setting)
        {
            User user = SfsRoom.PlayerList.FirstOrDefault(it => Player.Seat(it) == seat);
            return user != null ? user.Name : setting == 1 ? "bot" : string.Empty;
        }
    }
}
