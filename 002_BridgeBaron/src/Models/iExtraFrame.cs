using System.Collections.Generic;

namespace BridgeBaron.Models
{
    /// <summary>
    /// A score page shown in the table window's score frame.
    /// </summary>
    public interface iExtraFrame
    {
        void LoadScore(Dictionary<string, string> score);
        void LoadInterpretation(Dictionary<string, string> auctionInterpretation);
        void ShowComulative(bool comulative, TournamentSession tsession);
        void ClearCurrentDuplicate();
    }
}
