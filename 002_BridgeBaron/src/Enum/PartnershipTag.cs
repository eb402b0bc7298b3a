namespace BridgeBaron.Enum
{
    /// <summary>
    /// Partnership a convention card control edits, numbered as Player.NORTH_SOUTH and EAST_WEST.
    /// </summary>
    public enum PartnershipTag
    {
        NorthSouth = 0,
        EastWest = 1
    }
}
