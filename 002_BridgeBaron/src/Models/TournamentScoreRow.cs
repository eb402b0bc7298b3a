namespace BridgeBaron.Models
{
    /// <summary>
    /// One row of a tournament session's score tables: a board's north-south score, or the
    /// session's name, with the matchpoints or IMPs won and the percentage.
    /// </summary>
    public class TournamentScoreRow
    {
        public string Title { get; set; }
        public double Points { get; set; }
        public double Percent { get; set; }
    }
}
