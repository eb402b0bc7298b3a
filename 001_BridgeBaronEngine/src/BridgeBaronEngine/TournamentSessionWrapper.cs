/*
 * Wraps a native tournament session. Its header fields are read at fixed byte offsets, while
 * per-board results and the other tables' fields live in a managed SessionScores object behind it.
 * ScoreCurrentBoard scores one board at a time and updates the board and table counts in the
 * native header. PrepareToScoreCurrentBoard keeps a copied snapshot in reload_m_pBTS, and
 * PrepareToLoadBoard either discards that snapshot or swaps it back in as the live session, so a
 * scored board can be rolled back. Board numbers in the scoring queries are 1-based.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class TournamentSessionWrapper : IDisposable
    {
        /// <summary>
        /// A second session holding the state copied before the current board was scored; null when
        /// no snapshot is kept.
        /// </summary>
        private unsafe CTournamentSession* reload_m_pBTS;

        public unsafe CTournamentSession* m_pBTS;

        /// <summary>
        /// Offsets 28, 32, 36 and 84 must match the native session layout, and 84 holds the count
        /// of boards scored.
        /// </summary>
        public unsafe int LastBoardPlayed => *(int*)((byte*)m_pBTS + 84);

        public unsafe int BoardCount => *(int*)((byte*)m_pBTS + 36);

        public unsafe int TablesCount
        {
            get
            {
                CTournamentSession* session = m_pBTS;
                int result;
                // Reports no tables until at least one board has been scored.
                if (*(int*)((byte*)session + 84) > 0)
                {
                    result = *(int*)((byte*)session + 32);
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        public unsafe int ScoreType => *(int*)((byte*)m_pBTS + 28);

        /// <summary>
        /// Starts a session of boardCount boards, scored against the other tables' results in
        /// scoresFile by matchpoints (scoreType 0) or IMPs, and resumes the boards recorded in
        /// saveFile when that file exists.
        /// </summary>
        public unsafe TournamentSessionWrapper(string scoresFile, string saveFile, int boardCount, int scoreType)
        {
            // Reserves 148 bytes, the same size the snapshot copies use, and constructs the
            // session in them.
            m_pBTS = NativeEngine.ConstructTournamentSession((CTournamentSession*)NativeEngine.@new(148u), scoresFile, saveFile, boardCount, scoreType);
        }

        private unsafe SessionScores Scores => NativeRuntime.Unpin<SessionScores>(m_pBTS->impl);

        /// <summary>Records the deal just played, as copyDeal filled the record, as the next board.</summary>
        public unsafe void ScoreCurrentBoard(DealRecordWrapper record)
        {
            SessionScores scores = Scores;
            // Appending the score means boards are numbered in the order they are scored. The
            // header then gets the new board count and a table count of that board's field size
            // plus one; with 7 other results on board 3, LastBoardPlayed becomes 3 and TablesCount
            // becomes 8.
            scores.results.Add(NativeRuntime.Unpin<DealData>(record.dr->data).score);
            *(int*)((byte*)m_pBTS + 84) = scores.results.Count;
            *(int*)((byte*)m_pBTS + 32) = scores.Field(scores.results.Count).Length + 1;
        }

        /// <summary>The player's north-south score on a board played (1-based).</summary>
        public int getBoardResult(int board)
        {
            // Board 1 maps to index 0, and a board not yet scored falls outside the list.
            return Scores.results[board - 1];
        }

        /// <summary>The player's matchpoints or IMPs on a board played (1-based).</summary>
        public double getBoardScore(int board)
        {
            return Scores.BoardScore(board, ScoreType);
        }

        /// <summary>The player's matchpoints or IMPs over the boards played.</summary>
        public double SessionScore
        {
            get
            {
                double total = 0;
                // Sums boards 1 through LastBoardPlayed; with none played the total is 0.
                for (int board = 1; board <= LastBoardPlayed; board++) total += getBoardScore(board);
                return total;
            }
        }

        /// <summary>The matchpoints won as a percentage of the matchpoints there were to win.</summary>
        public double SessionPercent
        {
            get
            {
                int top = 0;
                // The top is the sum of every scored board's field size. For example, a score of
                // 45 over fields of 30 and 30 gives 45 * 100 / 60 = 75. With no boards or empty
                // fields the result is 0 instead of a division by zero.
                for (int board = 1; board <= LastBoardPlayed; board++) top += Scores.Field(board).Length;
                return top > 0 ? SessionScore * 100 / top : 0;
            }
        }

        public void SaveSession(string saveFile)
        {
            Scores.Save(saveFile);
        }

        private unsafe void ReleaseResources()
        {
            // Discards the snapshot, then the live session.
            PrepareToLoadBoard(true);
            if (m_pBTS != null)
            {
                NativeEngine.DestroyTournamentSession(m_pBTS);
                NativeEngine.delete(m_pBTS);
                m_pBTS = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PrepareToScoreCurrentBoard()
        {
            CTournamentSession* snapshot;
            // Any earlier snapshot is destroyed first, so at most one is kept.
            if (reload_m_pBTS != null)
            {
                snapshot = reload_m_pBTS;
                NativeEngine.DestroyTournamentSession(snapshot);
                NativeEngine.delete(snapshot);
                reload_m_pBTS = null;
            }
            snapshot = (CTournamentSession*)NativeEngine.@new(148u);
            CTournamentSession* result;
            try
            {
                if (snapshot != null)
                {
                    // If the allocator returns null, the snapshot becomes null. If the copy
                    // throws, the new buffer is freed and the exception rethrown, and the old
                    // snapshot is already gone by then.
                    result = NativeEngine.CopyTournamentSession(snapshot, m_pBTS);
                }
                else
                {
                    result = null;
                }
            }
            catch (Exception)
            {
                NativeEngine.delete(snapshot);

                throw;
            }
            reload_m_pBTS = result;
            // Always returns true; failure shows up only as an exception.
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PrepareToLoadBoard([MarshalAs(UnmanagedType.U1)] bool nextboard)
        {
            CTournamentSession* buffer;
            // True moves on to the next board: the snapshot is discarded and the live session
            // kept.
            if (nextboard)
            {
                CTournamentSession* snapshot = reload_m_pBTS;
                if (snapshot != null)
                {
                    NativeEngine.DestroyTournamentSession(snapshot);
                    NativeEngine.delete(snapshot);
                }
                reload_m_pBTS = null;
            }
            else if (reload_m_pBTS != null)
            {
                // False with a snapshot restores it: the live session is destroyed, a copy of the
                // snapshot becomes the live session, and then the snapshot is destroyed. False
                // with no snapshot changes nothing.
                CTournamentSession* loadedtsession = m_pBTS;
                if (loadedtsession != null)
                {
                    NativeEngine.DestroyTournamentSession(loadedtsession);
                    NativeEngine.delete(loadedtsession);
                }
                m_pBTS = null;
                buffer = (CTournamentSession*)NativeEngine.@new(148u);
                CTournamentSession* result;
                try
                {
                    if (buffer != null)
                    {
                        result = NativeEngine.CopyTournamentSession(buffer, reload_m_pBTS);
                    }
                    else
                    {
                        result = null;
                    }
                }
                catch (Exception)
                {
                    NativeEngine.delete(buffer);

                    throw;
                }
                m_pBTS = result;
                CTournamentSession* snapshot = reload_m_pBTS;
                if (snapshot != null)
                {
                    NativeEngine.DestroyTournamentSession(snapshot);
                    NativeEngine.delete(snapshot);
                }
                reload_m_pBTS = null;
            }
            // Returns true on every path.
            return true;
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
