namespace BridgeBaron.Models
{
    /// <summary>
    /// One row of a tournament session's score tables.
    /// </summary>
    public class TournamentScoreRow
    {
    }
}
