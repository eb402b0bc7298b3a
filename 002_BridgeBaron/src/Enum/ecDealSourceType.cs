namespace BridgeBaron.Enum
{
    /// <summary>
    /// Where the next deal comes from; the number is passed to the engine's loadDeal.
    /// </summary>
    public enum ecDealSourceType
    {
        ENTERED_DEAL = 0,
        RANDOM_PART_SCORE = 1,
        RANDOM_GAME_HAND = 2,
        RANDOM_SLAM_HAND = 3,
        RANDOM_NOTRUMP_DEAL = 4
    }
}
