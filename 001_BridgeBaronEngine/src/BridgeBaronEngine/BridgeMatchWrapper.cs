/*
 * Wraps a native bridge match that is allocated and constructed in place. Its fixed fields are
 * read and written by byte offset, and the managed match object behind it handles names, board
 * results, scores, and loading and saving files. Every board and score query goes through
 * Match.Board or Match.Score with a player index and a board index. The native match is released
 * only through Dispose; there is no finalizer.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class BridgeMatchWrapper : IDisposable
    {
        public unsafe CBridgeMatch* bm;

        /// <summary>
        /// The board count is the first int of the native match. Offsets 0, 8 (deal number), 24
        /// (batch replay byte) and 28 (scoring type) must match the native layout.
        /// </summary>
        public unsafe int NumberOfBoards
        {
            get
            {
                return *(int*)bm;
            }
            set
            {
                *(int*)bm = value;
            }
        }

        public unsafe int ScoringType
        {
            get
            {
                return *(int*)((byte*)bm + 28);
            }
            set
            {
                *(int*)((byte*)bm + 28) = value;
            }
        }

        public unsafe bool BatchReplay
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return *((byte*)bm + 24) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                *(bool*)((byte*)bm + 24) = value;
            }
        }

        public unsafe int NumberOfPlayers => NativeEngine.GetNumberOfPlayers(bm);

        public unsafe int ShortDealNumber => *(int*)((byte*)bm + 8);

        public unsafe BridgeMatchWrapper() : base()
        {
            // 68 bytes are reserved for the native match. If the allocator returns null, bm stays
            // null; if construction throws, the buffer is freed before the exception is rethrown.
            CBridgeMatch* buffer = (CBridgeMatch*)NativeEngine.@new(68u);
            try
            {
                bm = buffer != null ? NativeEngine.ConstructBridgeMatch(buffer) : null;
            }
            catch (Exception)
            {
                NativeEngine.delete(buffer);
                throw;
            }
        }

        /// <summary>Loads a saved match.</summary>
        public unsafe BridgeMatchWrapper(string path) : this()
        {
            // The this() call has already built an empty match, so Load works on that object.
            Match.Load(path);
        }

        /// <summary>Starts a new match of boards from a deal number, with its first player.</summary>
        public unsafe BridgeMatchWrapper(int boards, int dealNumber, string longDealNumber, [MarshalAs(UnmanagedType.U1)] bool batchReplay, int scoringType, string playerName) : this()
        {
            // Writes boards at offset 0, then the deal number at offset 8, the field
            // ShortDealNumber reads.
            NumberOfBoards = boards;
            *(int*)((byte*)bm + 8) = dealNumber;
            BatchReplay = batchReplay;
            ScoringType = scoringType;
            mAddPlayer(playerName);
        }

        private unsafe BridgeMatch Match => NativeRuntime.Unpin<BridgeMatch>(bm->impl);

        public string getPlayerName(int player)
        {
            return Match.names[player];
        }

        /// <summary>The north-south score of a player's board (0-based); throws for a board not played.</summary>
        public int getPlayerBoardScore(int player, int board)
        {
            int trickScore, overUnder, bonus;
            return Match.Score(player, board, out trickScore, out overUnder, out bonus);
        }

        /// <summary>The contract, or a pass for a passed-out board.</summary>
        public int getContractPlayerBoard(int player, int board)
        {
            BridgeMatch.Result result = Match.Board(player, board);
            // A declarer above 3, outside seats 0 to 3, marks a passed-out board, which reports
            // Scoring.Pass instead of a contract.
            return result.declarer > 3 ? Scoring.Pass : result.contract;
        }

        /// <summary>The double or redouble call; no call when undoubled.</summary>
        public int getDoublingPlayerBoard(int player, int board)
        {
            BridgeMatch.Result result = Match.Board(player, board);
            // Doubling 0 means undoubled. Both that case and a passed-out board report
            // Scoring.NoCall.
            return result.declarer > 3 || result.doubling == 0 ? Scoring.NoCall : result.doubling;
        }

        public int getDeclarerPlayerBoard(int player, int board)
        {
            return Match.Board(player, board).declarer;
        }

        /// <summary>Tricks over or under the contract: "=", "+1", "-2"; empty when passed out.</summary>
        public string getTricksOverUnderPlayerBoard(int player, int board)
        {
            BridgeMatch.Result result = Match.Board(player, board);
            if (result.declarer > 3) return "";
            // Counts tricks beyond book plus level. A 4-level contract taking 11 tricks gives 11 -
            // 4 - 6 = 1, shown as "+1"; taking 9 gives -1, shown as "-1" because ToString keeps
            // the sign.
            int over = result.tricks - Scoring.Level(result.contract) - 6;
            return over == 0 ? "=" : over > 0 ? "+" + over : over.ToString();
        }

        /// <summary>The board's score as a JSON dictionary: trick score, over/undertricks, bonus, NS score.</summary>
        public string getMatchScore(int player, int board)
        {
            int trickScore, overUnder, bonus;
            int score = Match.Score(player, board, out trickScore, out overUnder, out bonus);
            // Doubled braces are literal braces in string.Format, and every value is written as a
            // JSON string. Trick score 120, overtricks 30, bonus 300 and score 450 give
            // {"t1t":"120","t1o":"30","t1b":"300","ys":"450"}.
            return string.Format("{{\"t1t\":\"{0}\",\"t1o\":\"{1}\",\"t1b\":\"{2}\",\"ys\":\"{3}\"}}", trickScore, overUnder, bonus, score);
        }

        /// <summary>Adds a deal record to the last player added, at the board of its deal number.</summary>
        public unsafe void addDealRecord(DealRecordWrapper record)
        {
            Match.AddRecord(record.dr);
        }

        public void mAddPlayer(string name)
        {
            Match.AddPlayer(name);
        }

        public void mUpdatePlayer(string name, int player)
        {
            // Replaces the name at an existing index; it does not add a player.
            Match.names[player] = name;
        }

        public void SaveMatch(string path)
        {
            Match.Save(path);
        }

        private unsafe void ReleaseResources()
        {
            CBridgeMatch* match = bm;
            if (match != null)
            {
                // The field is cleared before the native calls, so a second Dispose finds null and
                // does nothing.
                bm = null;
                // The native destroy call runs before delete frees the memory.
                NativeEngine.DestroyBridgeMatch(match);
                NativeEngine.delete(match);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
