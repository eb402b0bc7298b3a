/*
 * Holds two players' score records for one board; players start null and boardIndex starts at -1.
 */
using System.IO.Compression;
using BridgeBaron.Interop;

namespace BridgeBaron.Models
{
    public class HeadToHeadScore : BaseModel
    {

        public PlayerScoreInfo p1 = null;

        public PlayerScoreInfo p2 = null;

        public int boardIndex = -1;
        public HeadToHeadScore() {
            
        }
    }
}
