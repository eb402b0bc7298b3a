/*
 * Builds a match and a tournament session from boards the computer plays out, saves each to a
 * temporary file and checks what is read back. Board plays one deal by computer and returns the
 * table's score string and a record copied from the engine. The match test adds those records to a
 * BridgeMatchWrapper player by player before SaveMatch. The session test passes each record to
 * ScoreCurrentBoard between PrepareToScoreCurrentBoard and PrepareToLoadBoard.
 */
using System;
using System.IO;
using BridgeBaronEngine;
using Xunit;

namespace BridgeBaron.Tests {
    public class MatchTests {
        /// <summary>
        /// As in the engine tests, a bid is level * 16 + strain, and NoCall is the Doubling of an
        /// undoubled contract.
        /// </summary>
        const int Pass = 0, Dbl = 1, NoCall = 133, Duplicate = 1;

        static int Bid(int level, int strain) { return level * 16 + strain; }

        static string TempFile(string extension) {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// As BridgeMatchFile.QuickBridgeMatchBoardReplay records a board: the computer at every
        /// seat (here after the given calls), the table's score, then copyDeal into a new record.
        /// </summary>
        static DealRecordWrapper Board(int deal, out string score, params int[] calls) {
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Duplicate, false, false, false, false);
            ts.loadDeal(deal, null, 0, 4, 0, false);
            // Forced calls are made from the dealer on; the computer completes the auction and
            // plays every card.
            foreach (int call in calls) { ts.forceCall(call, false); }
            while (ts.InternalState != (int)EngineWrapper.EngineState.EngineStateEndOfDeal) { ts.stepForward(); }
            score = ts.getMatchScore();
            DealRecordWrapper dr = new DealRecordWrapper();
            // copyDeal runs before Dispose, while the engine still holds the finished deal.
            ts.copyDeal(dr);
            ts.Dispose();
            return dr;
        }

        [Fact]
        public void SavedMatchLoadsWithEachPlayersBoardsAsTheTablesScoredThem() {
            string[,] scores = new string[2, 3];
            // As BridgeMatchFile.SaveMatch saves a quick match: player 0's boards, renamed, then the computer's.
            BridgeMatchWrapper match = new BridgeMatchWrapper(3, 1, null, true, 0, "Guest");
            match.addDealRecord(Board(1, out scores[0, 0], Bid(1, 4)));
            match.addDealRecord(Board(2, out scores[0, 1], Bid(3, 4)));
            match.addDealRecord(Board(3, out scores[0, 2]));
            match.mUpdatePlayer("Ann", 0);
            Assert.Equal(1, match.NumberOfPlayers);
            match.mAddPlayer("Bridge Baron Online");
            // Records added after mAddPlayer go to the new player 1, as the loaded match shows.
            match.addDealRecord(Board(1, out scores[1, 0], Bid(2, 4)));
            match.addDealRecord(Board(2, out scores[1, 1], Bid(1, 0), Dbl));
            match.addDealRecord(Board(3, out scores[1, 2], Bid(4, 3)));
            string path = TempFile(".mtc");
            match.SaveMatch(path);

            BridgeMatchWrapper loaded = new BridgeMatchWrapper(path);
            Assert.Equal(3, loaded.NumberOfBoards);
            Assert.Equal(1, loaded.ShortDealNumber);
            Assert.Equal(2, loaded.NumberOfPlayers);
            Assert.Equal("Ann", loaded.getPlayerName(0));
            Assert.Equal("Bridge Baron Online", loaded.getPlayerName(1));
            for (int p = 0; p < 2; p++) {
                for (int b = 0; b < 3; b++) {
                    // Each board keeps its score string through the save, with getPlayerBoardScore
                    // equal to its ys.
                    Assert.Equal(scores[p, b], loaded.getMatchScore(p, b));
                    Assert.Contains("\"ys\":\"" + loaded.getPlayerBoardScore(p, b) + "\"", scores[p, b]);
                    Assert.Equal(match.getTricksOverUnderPlayerBoard(p, b), loaded.getTricksOverUnderPlayerBoard(p, b));
                }
            }
            // Board 2 for the computer: east opened 1C and south doubled.
            Assert.Equal(Bid(1, 0), loaded.getContractPlayerBoard(1, 1));
            Assert.Equal(Dbl, loaded.getDoublingPlayerBoard(1, 1));
            // Board 2's first forced call is east's, so east, seat 1, declares.
            Assert.Equal(1, loaded.getDeclarerPlayerBoard(1, 1));
            Assert.Equal(NoCall, loaded.getDoublingPlayerBoard(0, 0));
            // Board 3 for Ann was passed out.
            Assert.Equal(Pass, loaded.getContractPlayerBoard(0, 2));
            Assert.Equal(NoCall, loaded.getDoublingPlayerBoard(0, 2));
            Assert.Equal("", loaded.getTricksOverUnderPlayerBoard(0, 2));
            Assert.Equal(0, loaded.getPlayerBoardScore(0, 2));
        }

        [Fact]
        public void TournamentSessionScoresBoardsAgainstTheFieldAndResumesFromItsSaveFile() {
            string unused, scoresFile = TempFile(".txt"), saveFile = TempFile(".sav");
            // The other tables' north-south scores on boards 1 and 2.
            File.WriteAllLines(scoresFile, new[] { "150 120 420", "-600 100" });
            // Two boards are scored against scoresFile: by matchpoints with the last argument 0,
            // and by IMPs with 1 in the resumed session.
            TournamentSessionWrapper session = new TournamentSessionWrapper(scoresFile, saveFile, 2, 0);
            Assert.Equal(0, session.TablesCount);
            // Each board runs PrepareToScoreCurrentBoard, ScoreCurrentBoard, then
            // PrepareToLoadBoard, where true moves on to the next board.
            session.PrepareToScoreCurrentBoard();
            session.ScoreCurrentBoard(Board(1, out unused, Bid(1, 4)));
            session.PrepareToLoadBoard(true);
            // Board 2 passed out, then replayed: the replay undoes its score.
            session.PrepareToScoreCurrentBoard();
            session.ScoreCurrentBoard(Board(2, out unused));
            // false leaves LastBoardPlayed at 1, so board 2 is played again.
            session.PrepareToLoadBoard(false);
            Assert.Equal(1, session.LastBoardPlayed);
            session.PrepareToScoreCurrentBoard();
            session.ScoreCurrentBoard(Board(2, out unused, Bid(3, 4)));
            session.PrepareToLoadBoard(true);

            Assert.Equal(2, session.LastBoardPlayed);
            Assert.Equal(3, session.TablesCount);
            Assert.Equal(150, session.getBoardResult(1));
            Assert.Equal(100, session.getBoardResult(2));
            // Matchpoints: a tie, a table beaten, a table lost; then a table beaten and a tie.
            Assert.Equal(1.5, session.getBoardScore(1));
            Assert.Equal(1.5, session.getBoardScore(2));
            Assert.Equal(60, session.SessionPercent);
            session.SaveSession(saveFile);
            Assert.Equal("2", File.ReadAllLines(saveFile)[0]);

            // The same results resumed and scored by IMPs: (0 + 1 - 7) / 3 and (12 + 0) / 2.
            TournamentSessionWrapper resumed = new TournamentSessionWrapper(scoresFile, saveFile, 2, 1);
            Assert.Equal(2, resumed.LastBoardPlayed);
            // Differences of 0, 30 and -270 give 0, 1 and -7 IMPs, and 700 and 0 give 12 and 0, so
            // the boards score -2 and 6 and the session 4.
            Assert.Equal(-2, resumed.getBoardScore(1));
            Assert.Equal(4, resumed.SessionScore);
        }
    }
}
