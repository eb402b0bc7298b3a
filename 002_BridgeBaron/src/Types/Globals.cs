using BridgeBaron.Models;

namespace BridgeBaron.Types
{
    /// <summary>
    /// Seat numbers, as Player numbers them.
    /// </summary>
    public static class Globals
    {
        public const int NORTH_POSITION = Player.NORTH;
        public const int EAST_POSITION = Player.EAST;
        public const int SOUTH_POSITION = Player.SOUTH;
        public const int WEST_POSITION = Player.WEST;
    }
}
