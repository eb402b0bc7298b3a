/*
 * Keeps one bridge match, either opened from a match file or played as a quick match with no path,
 * and turns its engine data into head-to-head scores for display. loadMatchInfo reads every
 * player's board scores from the engine wrapper into pairwise match and per-board matrices.
 * addBoardScore scores the board the current player just finished against each opponent, or
 * against a board the engine replays itself in a quick match, and keeps running totals.
 * CurrentPlayer must be set first, which AddPlayer does, placing it at index 0 of
 * CurrentPlayerToOpponent ahead of the opponents. SaveMatch writes the engine match, asking for a
 * path when there is none, and then raises MatchSaved.
 */
using BridgeBaron.Enum;
using BridgeBaron.Helpers;
using BridgeBaron.Properties;
using BridgeBaron.Types;
using BridgeBaronEngine;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows;

namespace BridgeBaron.Models
{
    /// <summary>
    /// A FilePath of null marks a quick match throughout: loading is skipped, the opponent is a
    /// locally replayed board, and saving asks for a path.
    /// </summary>
    public class BridgeMatchFile : BaseModel
    {
        /// <summary>
        /// Raised at the end of SaveMatch after the engine match is written, but not when the
        /// quick-match save dialog is cancelled.
        /// </summary>
        public event Action<BridgeMatchFile> MatchSaved;
        /// <summary>
        /// Engine-side match data, null until loadMatchInfo or createMatchInfo runs; the count
        /// properties below read straight through it.
        /// </summary>
        public BridgeMatchWrapper engineBM;        
        public string Name { get; private set; }
        public string FileExtension { get; private set; }
        public string FileDate { get; private set; }
        public string FilePath { get; private set; }        
        public PlayerScoreInfo CurrentPlayer
        {
            get { return (PlayerScoreInfo)GetValue(CurrentPlayerProperty); }
            set { SetValue(CurrentPlayerProperty, value); }
        }
        /// <summary>
        /// Index 0 holds the current player (see AddPlayer). Opponents follow it: for a file match,
        /// the engine player at row sits at row + 1; for a quick match, there is the single
        /// replayed player.
        /// </summary>
        public ObservableCollection<PlayerScoreInfo> CurrentPlayerToOpponent
        {
            get { return (ObservableCollection<PlayerScoreInfo>)GetValue(CurrentPlayerToOpponentProperty); }
            set { SetValue(CurrentPlayerToOpponentProperty, value); }
        }

        public int MatchType { get { return engineBM.ScoringType; } }
        public int NumberOfPlayers { get { return engineBM.NumberOfPlayers; } }
        public int NumberOfBoards { get { return engineBM.NumberOfBoards; } }
        public PlayerScoreInfo currentOpponent;
        /// <summary>
        /// Created on the first board of a quick match and reused after that, so its deal records
        /// build up across boards.
        /// </summary>
        public PlayerScoreInfo currentBaronPlayer = null;
        /// <summary>
        /// Indexed [row, column] by engine player. The diagonal stays null, and each entry sums a
        /// pair's boards with row's side as p1.
        /// </summary>
        public HeadToHeadScore[,] MatrixMatchScores;
        /// <summary>
        /// Indexed [row, column, board]. The diagonal is never filled, and boards from the first
        /// one the engine can't score onward stay null.
        /// </summary>
        public HeadToHeadScore[,,] MatrixBoardScores;
        /// <summary>
        /// Parses the engine's score strings into key/value maps, which are read by key, such as
        /// "ys" for Score.
        /// </summary>
        public JavaScriptSerializer serializer = new JavaScriptSerializer();
        public ObservableCollection<PlayerScoreInfo> playerInfo = new ObservableCollection<PlayerScoreInfo>();
        public static DependencyProperty CurrentPlayerProperty = DependencyProperty.Register("CurrentPlayer", typeof(PlayerScoreInfo), typeof(BridgeMatchFile), new FrameworkPropertyMetadata());
        public static DependencyProperty CurrentPlayerToOpponentProperty = DependencyProperty.Register("CurrentPlayerToOpponent", typeof(ObservableCollection<PlayerScoreInfo>), typeof(BridgeMatchFile), new FrameworkPropertyMetadata(new ObservableCollection<PlayerScoreInfo>()));

        /// <summary>
        /// Only reads file metadata; match data is loaded later by loadMatchInfo. A null path makes
        /// a quick match and leaves Name, FileExtension and FileDate null.
        /// </summary>
        public BridgeMatchFile(string filePath)
        {
            CurrentPlayer = null;
            CurrentPlayerToOpponent.Clear();
            FilePath = filePath;
            if (FilePath == null)
                return;
            Name = Path.GetFileName(FilePath);
            FileExtension = Path.GetExtension(FilePath).ToLower();
            FileDate = File.GetLastWriteTime(FilePath).ToShortDateString();

            // A last-write time before this cutoff means the file has no real timestamp, as .NET
            // reports for a path that doesn't exist, so today's date is shown instead.
            if (File.GetLastWriteTime(FilePath) < Convert.ToDateTime("01/01/1971"))
                FileDate = DateTime.Now.ToShortDateString();

        }

        /// <summary>
        /// The BoardLabel notice fires on every call, even when nothing reloads. Parenthesised, the
        /// test is (!forceReload &amp;&amp; engineBM != null) || FilePath == null: quick matches
        /// never load, and an already loaded file reloads only when forced.
        /// </summary>
        public void loadMatchInfo(bool forceReload)
        {            
            GameManager.gameData.NotifyPropertChanged("BoardLabel");
            if (!forceReload && engineBM != null || FilePath == null) 
                return;

            engineBM = new BridgeMatchWrapper(FilePath);
            int boardCount = engineBM.NumberOfBoards, playerCount = engineBM.NumberOfPlayers;
            MatrixMatchScores = new HeadToHeadScore[playerCount, playerCount];
            MatrixBoardScores = new HeadToHeadScore[playerCount, playerCount, boardCount];
            // Boards get consecutive deal numbers from the engine's first one: a ShortDealNumber
            // of 5 with 3 boards lists 5, 6 and 7. The position is reset to -1, before the first
            // entry.
            int dealNumber = engineBM.ShortDealNumber;
            GameManager.gameData.dealNumbers.Clear();
            for (int i = 0; i < boardCount; i++)
                GameManager.gameData.dealNumbers.Add(dealNumber + i);
            GameManager.gameData.dealNumbersPosition = -1;
            GameManager.gameData.dealnumber = dealNumber;
            playerInfo.Clear();
            // Every ordered pair is built, so [a, b] and [b, a] both exist with the players' sides
            // swapped.
            for (int row = 0; row < playerCount; row++)
            {
                PlayerScoreInfo info = new PlayerScoreInfo(engineBM.getPlayerName(row), row);
                playerInfo.Add(info);
                for (int column = 0; column < playerCount; column++)
                {
                    if (row == column)
                    {
                        MatrixMatchScores[row, column] = null;
                        continue;
                    }
                    HeadToHeadScore headToHeadScore = new HeadToHeadScore();
                    headToHeadScore.p1 = new PlayerScoreInfo(engineBM.getPlayerName(row), row);
                    headToHeadScore.p2 = new PlayerScoreInfo(engineBM.getPlayerName(column), column);
                    // Equal scores give each side half a board. Otherwise the higher side takes
                    // the board, the raw difference and its IMPs, and the lower side gets nothing.
                    // For example, r_score 420 against c_score 170 gives p1 one board, Raw 250 and
                    // Score.toImp(250) IMPs.
                    for (int b = 0; b < boardCount; b++)
                    {
                        HeadToHeadScore boardScore = new HeadToHeadScore();
                        int r_score = 0, c_score = 0;
                        boardScore.p1 = new PlayerScoreInfo(engineBM.getPlayerName(row), row);
                        boardScore.p2 = new PlayerScoreInfo(engineBM.getPlayerName(column), column);
                        try
                        {
                            r_score = engineBM.getPlayerBoardScore(row, b);
                            c_score = engineBM.getPlayerBoardScore(column, b);
                            boardScore.p1.Score = r_score;
                            boardScore.p2.Score = c_score;
                        }
                        catch (Exception)
                        {
                            // The first board the engine can't score ends this pair's boards. The
                            // pair still stores its partial totals below, and the later board
                            // slots stay null.
                            break;
                        }
                        if (r_score == c_score)
                        {
                            headToHeadScore.p1.Boards += 0.5;
                            headToHeadScore.p2.Boards += 0.5;
                            boardScore.p1.Boards += 0.5;
                            boardScore.p2.Boards += 0.5;
                        }
                        else if (r_score > c_score)
                        {
                            boardScore.p1.Boards = 1;
                            boardScore.p1.Raw = r_score - c_score;
                            boardScore.p1.Imps = Score.toImp(r_score - c_score);
                            headToHeadScore.p1.Imps += boardScore.p1.Imps;
                            headToHeadScore.p1.Boards += boardScore.p1.Boards;
                            headToHeadScore.p1.Raw += boardScore.p1.Raw;
                        }
                        else
                        {
                            boardScore.p2.Boards = 1;
                            boardScore.p2.Raw = c_score - r_score;
                            boardScore.p2.Imps = Score.toImp(boardScore.p2.Raw);
                            headToHeadScore.p2.Imps += boardScore.p2.Imps;                            
                            headToHeadScore.p2.Boards += boardScore.p2.Boards;
                            headToHeadScore.p2.Raw += boardScore.p2.Raw;
                        }
                        MatrixBoardScores[row, column, b] = boardScore;
                    }
                    MatrixMatchScores[row, column] = headToHeadScore;                    
                }
            }            
        }

        /// <summary>
        /// Starts an empty engine match for a quick match. boardCount and dealNumber set its size
        /// and first deal, and playerName is passed on as its player name.
        /// </summary>
        public void createMatchInfo(int boardCount, int dealNumber, int m_scoringType, string playerName)
        {
            engineBM = new BridgeMatchWrapper(boardCount, dealNumber, null, true, m_scoringType, playerName);
        }

        /// <summary>
        /// Takes back the last board the current player scored: its deal record is removed, and the
        /// per-board values, which still hold that board's result, come off the running totals.
        /// With no current player or no records the exception is swallowed, and RemoveAt(-1) throws
        /// before any total changes.
        /// </summary>
        public void removeLastBoard()
        {
            try
            {
                int dealNumber = CurrentPlayer.dealRecord.Count - 1;                
                CurrentPlayer.dealRecord.RemoveAt(dealNumber);
                foreach (PlayerScoreInfo opponent in CurrentPlayerToOpponent)
                {
                    opponent.CummulativeImps -= opponent.Imps;
                    opponent.CummulativeBoards -= opponent.Boards;
                    opponent.CummulativeRaw -= opponent.Raw;
                    opponent.MyCummulativeImps -= opponent.MyImps;
                    opponent.MyCummulativeBoards -= opponent.MyBoards;
                    opponent.MyCummulativeRaw -= opponent.MyRaw;
                }
                CurrentPlayer.CummulativeImps -= CurrentPlayer.Imps;
                CurrentPlayer.CummulativeBoards -= CurrentPlayer.Boards;
                CurrentPlayer.CummulativeRaw -= CurrentPlayer.Raw;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Scores one board for the current player against each opponent and returns the updated
        /// list. score holds the current player's result as strings, keyed like the engine's score
        /// JSON. dr is the finished deal, appended to CurrentPlayer's records at the end.
        /// </summary>
        public ObservableCollection<PlayerScoreInfo> addBoardScore(Dictionary<string, string> score, int board, DealRecordWrapper dr)
        {
            CurrentPlayer.TrickScore = Convert.ToInt32(BBStrings.GetStringValue(score, "t1t"));
            CurrentPlayer.OverUnder = Convert.ToInt32(BBStrings.GetStringValue(score, "t1o"));
            CurrentPlayer.Bonus = Convert.ToInt32(BBStrings.GetStringValue(score, "t1b"));
            CurrentPlayer.Score = Convert.ToInt32(BBStrings.GetStringValue(score, "ys"));
            CurrentPlayer.Contract = BBStrings.GetStringURLDecodedValue(score, "contract");

            // Decided before dr is added, which happens after the loop. A board already
            // recorded first has its old contribution taken out of the totals, using the
            // per-board values, which hold that board only if it was the last one scored. The
            // current player's side and record are taken out once, not once per opponent.
            bool overWrite = board < CurrentPlayer.dealRecord.Count;
            if (overWrite)
            {
                CurrentPlayer.CummulativeImps -= CurrentPlayer.Imps;
                CurrentPlayer.CummulativeBoards -= CurrentPlayer.Boards;
                CurrentPlayer.CummulativeRaw -= CurrentPlayer.Raw;
                CurrentPlayer.dealRecord.RemoveAt(board);
            }

            // One pass per engine player. Both sides' per-board values are rebuilt on each pass,
            // so after the loop the current player's Imps, Boards and Raw hold its result against
            // the last opponent only. Its result against each opponent is kept in that opponent's
            // My fields.
            for (int row = 0; row < engineBM.NumberOfPlayers; row++)
            {
                PlayerScoreInfo opponent = null;
                if (FilePath == null)
                {//Quick Match
                    if (currentBaronPlayer == null)
                    {
                        currentBaronPlayer = new PlayerScoreInfo("BridgeBaronOnline", 1);
                        CurrentPlayerToOpponent.Add(currentBaronPlayer);
                    }
                    opponent = currentBaronPlayer;
                    // Replays only when the replayed player has no record for this board yet;
                    // otherwise its Score is left as the last replay set it.
                    if (board >= currentBaronPlayer.dealRecord.Count)
                        QuickBridgeMatchBoardReplay();

                }
                else
                {
                    // Opponents sit one place after their engine row because index 0 is the
                    // current player. A missing one is created and appended, which lands it at row
                    // + 1 as rows arrive in order.
                    if (row + 1 >= CurrentPlayerToOpponent.Count)
                    {
                        opponent = new PlayerScoreInfo(engineBM.getPlayerName(row), row);
                        CurrentPlayerToOpponent.Add(opponent);
                    }
                    else
                        opponent = CurrentPlayerToOpponent[row + 1];
                    // The opponent's contract text pairs the contract, or the passed-out phrase,
                    // with its tricks over or under for this board.
                    opponent.Contract = String.Format("{0} {1}", getCurrentContract(row, board), engineBM.getTricksOverUnderPlayerBoard(row, board));
                    // The engine returns this board's score as JSON text, which is parsed into the
                    // same keys used for the current player's score.
                    var scorep = serializer.Deserialize<Dictionary<string, string>>(engineBM.getMatchScore(row, board));
                    opponent.TrickScore = Convert.ToInt32(BBStrings.GetStringValue(scorep, "t1t"));
                    opponent.OverUnder = Convert.ToInt32(BBStrings.GetStringValue(scorep, "t1o"));
                    opponent.Bonus = Convert.ToInt32(BBStrings.GetStringValue(scorep, "t1b"));
                    opponent.Score = Convert.ToInt32(BBStrings.GetStringValue(scorep, "ys"));
                }
                if (overWrite)
                {                        
                    opponent.CummulativeImps -= opponent.Imps;
                    opponent.CummulativeBoards -= opponent.Boards;
                    opponent.CummulativeRaw -= opponent.Raw;
                    opponent.MyCummulativeImps -= opponent.MyImps;
                    opponent.MyCummulativeBoards -= opponent.MyBoards;
                    opponent.MyCummulativeRaw -= opponent.MyRaw;
                }
                int r_score = 0, c_score = 0;
                try
                {
                    r_score = CurrentPlayer.Score;
                    c_score = opponent.Score;
                }
                catch (Exception)
                {
                    break;
                }

                // Per-board values are zeroed first so nothing from the previous board or opponent
                // survives; only the winner then gets nonzero Raw and Imps.
                CurrentPlayer.Boards = 0;
                CurrentPlayer.Raw = 0;
                CurrentPlayer.Imps = 0;
                opponent.Boards = 0;
                opponent.Raw = 0;
                opponent.Imps = 0;

                // For example, 620 against 170 gives the current player one board, Raw 450 and
                // Score.toImp(450) IMPs, and gives the opponent zeros; equal scores give each side
                // half a board.
                if (r_score == c_score)
                {
                    CurrentPlayer.Boards = 0.5;
                    CurrentPlayer.Raw = 0;
                    CurrentPlayer.Imps = 0;
                    opponent.Boards = 0.5;
                    opponent.Raw = 0;
                    opponent.Imps = 0;

                }
                else if (r_score > c_score)
                {
                    CurrentPlayer.Boards = 1;
                    CurrentPlayer.Raw = r_score - c_score;
                    CurrentPlayer.Imps = Score.toImp(CurrentPlayer.Raw);
                    opponent.Boards = 0;
                    opponent.Raw = 0;
                    opponent.Imps = 0;
                }
                else
                {
                    opponent.Boards = 1;
                    opponent.Raw = c_score - r_score;
                    opponent.Imps = Score.toImp(opponent.Raw);
                    CurrentPlayer.Boards = 0;
                    CurrentPlayer.Raw = 0;
                    CurrentPlayer.Imps = 0;
                }
                // The opponent's Cummulative totals hold its own side and its My totals hold the
                // current player's side against it. The My values keep this board's share so a
                // later overwrite or removeLastBoard can take it off again.
                opponent.CummulativeImps += opponent.Imps;
                opponent.CummulativeBoards += opponent.Boards;
                opponent.CummulativeRaw += opponent.Raw;                    
                opponent.MyCummulativeImps += CurrentPlayer.Imps;
                opponent.MyCummulativeBoards += CurrentPlayer.Boards;
                opponent.MyCummulativeRaw += CurrentPlayer.Raw;
                opponent.MyImps = CurrentPlayer.Imps;
                opponent.MyBoards = CurrentPlayer.Boards;
                opponent.MyRaw = CurrentPlayer.Raw;
            }
            
            dr.RawScore = CurrentPlayer.Score;
            CurrentPlayer.dealRecord.Add(dr);

            // The current player's own totals grow once per board, not once per opponent.
            CurrentPlayer.CummulativeImps += CurrentPlayer.Imps;
            CurrentPlayer.CummulativeBoards += CurrentPlayer.Boards;
            CurrentPlayer.CummulativeRaw += CurrentPlayer.Raw;
            return CurrentPlayerToOpponent;
        }

        /// <summary>
        /// Starts a fresh standings list with the new current player at index 0. Its Index is the
        /// engine's current player count, the next row after the existing players, so engineBM must
        /// already exist.
        /// </summary>
        public void AddPlayer(string name)
        {            
            CurrentPlayerToOpponent.Clear();
            CurrentPlayer = new PlayerScoreInfo(name, engineBM.NumberOfPlayers);
            CurrentPlayerToOpponent.Add(CurrentPlayer);
        }

        /// <summary>
        /// Builds the display text for player p's board b. A doubled contract uses the doubled
        /// format with the doubling call's title, any other bid uses the plain format, and a pass
        /// or no call keeps the passed-out text. Both formats include the contract's HTML title and
        /// the declarer.
        /// </summary>
        protected string getCurrentContract(int p, int b)
        {
            string contractStr = BBStrings.GetString("PassedOut");
            string HTMLContract = Calls.Instance.getHTMLTitle(engineBM.getContractPlayerBoard(p, b));

            if (engineBM.getDoublingPlayerBoard(p, b) != (int)Calls.EnumCalls.EnumNoCall)
                contractStr = String.Format(BBStrings.GetString("ContractDbldStr"), HTMLContract, Calls.Instance.getTitle(engineBM.getDoublingPlayerBoard(p, b)), Player.playerStr(engineBM.getDeclarerPlayerBoard(p, b)));
            else if (engineBM.getContractPlayerBoard(p,b) != (int)Calls.EnumCalls.EnumPass && engineBM.getContractPlayerBoard(p,b) != (int)Calls.EnumCalls.EnumNoCall)
                contractStr = String.Format(BBStrings.GetString("ContractStr"), HTMLContract, Player.playerStr(engineBM.getDeclarerPlayerBoard(p, b)));

            return contractStr;
        }

        /// <summary>
        /// Plays the current deal through a fresh engine with the saved NS and EW pair settings and
        /// records the result as the replayed player's board. currentBaronPlayer must exist first,
        /// as addBoardScore makes sure. A failed engine start returns with nothing recorded, so the
        /// comparison then uses the replayed player's previous Score.
        /// </summary>
        public void QuickBridgeMatchBoardReplay()
        {
            EngineWrapper _engine = new EngineWrapper(false);
            _engine.setPairProfile(0, FileHelper.getConventionCardFilePath(SettingsSingletonModel.Instance.NSConventionCard),
                                      FileHelper.getSignalingAgreementFilePath(SettingsSingletonModel.Instance.NSSignalingAgreement),
                                      0, SettingsSingletonModel.Instance.NSPointCount,
                                      SettingsSingletonModel.Instance.NSOvercallRisk, SettingsSingletonModel.Instance.NSPreemptRisk,
                                      SettingsSingletonModel.Instance.NSOpeningRisk, false);
            _engine.setPairProfile(1, FileHelper.getConventionCardFilePath(SettingsSingletonModel.Instance.EWConventionCard),
                                      FileHelper.getSignalingAgreementFilePath(SettingsSingletonModel.Instance.EWSignalingAgreement), 0,
                                      SettingsSingletonModel.Instance.EWPointCount, SettingsSingletonModel.Instance.EWOvercallRisk,
                                      SettingsSingletonModel.Instance.EWPreemptRisk, SettingsSingletonModel.Instance.EWOpeningRisk, false);

            int handle = _engine.initEngine((int)GameManager.gameData.gameType, false, false, false, false);
            if (handle != (int)EngineWrapper.EngineInitStatus.EngineInitStatusNoError)
                return;

            // The board as the human gets it, with its board's dealer.
            var loadStatus = _engine.loadDeal(GameManager.gameData.dealnumber, null, 0, 4, 0, false);
            // Steps until the engine reports end of deal. A step that throws is retried after half
            // a second, with no limit on attempts.
            while (_engine.InternalState != (int)EngineWrapper.EngineState.EngineStateEndOfDeal)
            {
                try
                {                    
                    _engine.stepForward();
                }
                catch (Exception)
                {                    
                    Thread.Sleep(500);
                }
            }
            string contractStr = BBStrings.GetString("PassedOut");
            string HTMLContract = Calls.Instance.getHTMLTitle(_engine.CurrentContract);

            // Only the doubled or plain format is chosen here, so the passed-out text above is
            // always replaced.
            if (_engine.Doubling != (int)Calls.EnumCalls.EnumNoCall)
                contractStr = String.Format(BBStrings.GetString("ContractDbldStr"), HTMLContract, Calls.Instance.getTitle(_engine.Doubling), Player.playerStr(_engine.DeclarerPlayer));
            else
                contractStr = String.Format(BBStrings.GetString("ContractStr"), HTMLContract, Player.playerStr(_engine.DeclarerPlayer));

            currentBaronPlayer.Contract = String.Format("{0} {1}", contractStr, _engine.TricksOverUnder);
            var score = serializer.Deserialize<Dictionary<string, string>>(_engine.getMatchScore());
            currentBaronPlayer.TrickScore = Convert.ToInt32(BBStrings.GetStringValue(score, "t1t"));
            currentBaronPlayer.OverUnder = Convert.ToInt32(BBStrings.GetStringValue(score, "t1o"));
            currentBaronPlayer.Bonus = Convert.ToInt32(BBStrings.GetStringValue(score, "t1b"));
            currentBaronPlayer.Score = Convert.ToInt32(BBStrings.GetStringValue(score, "ys"));            
            // The deal is copied out before the engine is disposed. Adding it means later calls to
            // addBoardScore for this board skip the replay.
            DealRecordWrapper dr = new DealRecordWrapper();
            _engine.copyDeal(dr);
            _engine.Dispose();
            dr.RawScore = currentBaronPlayer.Score;
            currentBaronPlayer.dealRecord.Add(dr);
        }

        /// <summary>
        /// A quick match asks for a path and writes the whole session into the engine match. A file
        /// match adds the current player as a new player with their boards. Cancelling the dialog
        /// returns before anything is written and without raising MatchSaved.
        /// </summary>
        public void SaveMatch(string PlayerName)
        {            
            if (FilePath == null)
            {
                SaveFileDialog SFD = new SaveFileDialog();
                SFD.Filter = "Bridge Baron Online Match (*.mtc)|*.mtc";
                bool? dialogResult = SFD.ShowDialog();
                if (dialogResult == true)
                {
                    // A chosen path is also added to the saved list of matches in the user
                    // settings.
                    Settings.Default.ListofMatches.Add(SFD.FileName);
                    Settings.Default.Save();
                    FilePath = SFD.FileName;
                }

                if (FilePath == null)
                    return;
                Name = Path.GetFileName(FilePath);
                FileExtension = Path.GetExtension(FilePath).ToLower();
                foreach (DealRecordWrapper drw in CurrentPlayer.dealRecord)
                    engineBM.addDealRecord(drw);
                // The quick match's first engine player is renamed to PlayerName. When it is the
                // only player, the replayed player is added with its own boards so the file holds
                // both sides.
                engineBM.mUpdatePlayer(PlayerName, 0);
                if (engineBM.NumberOfPlayers == 1)
                {
                    engineBM.mAddPlayer("Bridge Baron Online");
                    foreach (DealRecordWrapper drw in currentBaronPlayer.dealRecord)
                        engineBM.addDealRecord(drw);
                }
                engineBM.SaveMatch(FilePath);                
                FileDate = File.GetLastWriteTime(FilePath).ToShortDateString();

                // Same timestamp check as in the constructor.
                if (File.GetLastWriteTime(FilePath) < Convert.ToDateTime("01/01/1971"))
                    FileDate = DateTime.Now.ToShortDateString();
            }
            else
            {
                engineBM.mAddPlayer(PlayerName);
                foreach (DealRecordWrapper drw in CurrentPlayer.dealRecord)
                    engineBM.addDealRecord(drw);
                try
                {
                    // Removes a sibling file whose path swaps "mtc" for "mpl". Replace works on
                    // the whole path string, and any exception is ignored.
                    System.IO.File.Delete(FilePath.Replace("mtc", "mpl"));
                }
                catch (Exception)
                {}
                
                engineBM.SaveMatch(FilePath);
                
            }
            if (MatchSaved != null)
                MatchSaved(this);
        }

        /// <summary>
        /// Drops the session's standings and current player; engineBM is left as it is.
        /// </summary>
        public void CancelSaveMatch()
        {
            CurrentPlayerToOpponent.Clear();
            CurrentPlayer = null;
        }

        /// <summary>
        /// Overwrites the file's contents with a short text and then deletes it. Any failure,
        /// including a null path for a quick match, is swallowed, and the object itself stays
        /// unchanged.
        /// </summary>
        public void DeleteMatch()
        {
            try
            {

                File.WriteAllText(FilePath, "demo");
                File.Delete(FilePath);
            }
            catch (Exception)
            { }
            
        }
    }
}
