namespace BridgeBaron.Enum
{
    /// <summary>
    /// Scoring of a game; the number is what the engine and the online tables receive.
    /// </summary>
    public enum eGameType
    {
        RUBBER = 0,
        DUPLICATE = 1,
        CHICAGO = 2,
        TOURNAMENTS = 3,
        MATCH = 4
    }
}
