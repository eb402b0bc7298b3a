using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using BridgeBaronEngine;

namespace BridgeBaron.Models
{
    /// <summary>
    /// Tournament play: the boards of the chosen session are played in order from the session's
    /// deal file and scored against the other tables through the engine's session, which keeps
    /// them in the session's save file.
    /// </summary>
    public class GameManager_Tournament : GameManager
    {
        private TournamentSessionWrapper sessionWrapper;
        private TournamentSession playing;

        public GameManager_Tournament()
        {
            try
            {
                loadTournaments();
            }
            catch (Exception e) { MessageBox.Show("GameManager_Tournament() : " + e.Message); }
        }

        /// <summary>
        /// The engine's session for the chosen one, resumed from its save file.
        /// </summary>
        private TournamentSessionWrapper Session
        {
            get
            {
                TournamentSession session = gameData.CurrentSession;
                if (sessionWrapper == null || playing != session)
                {
                    sessionWrapper = new TournamentSessionWrapper(session.ScoresFilePath, session.SaveFilePath, session.BoardCount, session.ScoringMethod);
                    playing = session;
                }
                return sessionWrapper;
            }
        }

        public override void loadDeal()
        {
            if (gameData.CurrentSession == null) return;
            // Chosen from the session list: the board scored last is kept, not replayed.
            Session.PrepareToLoadBoard(true);
            LoadDealNumber(Session.LastBoardPlayed, null);
        }

        /// <summary>
        /// value and lvalue are ignored: the session's first unplayed board is loaded. With none
        /// left, or a board that cannot be read, the session list comes back.
        /// </summary>
        protected override void LoadDealNumber(int value, string lvalue)
        {
            TournamentSession session = gameData.CurrentSession;
            // The boards already played, e.g. of a resumed session, are shown from the start.
            showSessionScore(session);
            SuitOrder = 3;
            int board = Session.LastBoardPlayed;
            if (board >= session.BoardCount || !ts.loadLoadDealFromPPL(session.DataFilePath, board, true))
            {
                pickNewDeal();
                return;
            }
            gameData.TournamentScoringMethod = session.ScoringMethod;
            gameData.dealnumber = board + 1;
            refreshHands();
            TableWindow.HandEvaluation.updateData(ts.CurrentPlayerHandEvaluation);
        }

        /// <summary>
        /// Replaying the board just scored takes its score back first.
        /// </summary>
        public override void startGame(bool nextdeal)
        {
            TournamentSession session = gameData.CurrentSession;
            if (session == null) return;
            Session.PrepareToLoadBoard(nextdeal);
            session.BoardsPlayed = Session.LastBoardPlayed;
            base.startGame(false);
        }

        protected override void endOfDeal()
        {
            base.endOfDeal();
            TournamentSession session = gameData.CurrentSession;
            DealRecordWrapper dr = new DealRecordWrapper();
            ts.copyDeal(dr);
            Session.PrepareToScoreCurrentBoard();
            Session.ScoreCurrentBoard(dr);
            Directory.CreateDirectory(Path.GetDirectoryName(session.SaveFilePath));
            Session.SaveSession(session.SaveFilePath);
            session.BoardsPlayed = Session.LastBoardPlayed;
            TableWindow.TournamentsList_Control.DataGrid_Sessions.Items.Refresh();
            showSessionScore(session);
        }

        /// <summary>
        /// Fills the score tables with the boards of the session played so far.
        /// </summary>
        private void showSessionScore(TournamentSession session)
        {
            ObservableCollection<TournamentScoreRow> boards = new ObservableCollection<TournamentScoreRow>();
            for (int board = 1; board <= session.BoardsPlayed; board++)
                boards.Add(new TournamentScoreRow { Title = Session.getBoardResult(board).ToString(), Points = Session.getBoardScore(board) });
            gameData.CurrentSessionBoardScore = boards;
            gameData.CurrentSessionScore = new ObservableCollection<TournamentScoreRow> { new TournamentScoreRow { Title = session.Name, Points = Session.SessionScore, Percent = Session.SessionPercent } };
            ((iExtraFrame)TableWindow.scoreFrame).ShowComulative(session.BoardsPlayed == session.BoardCount, session);
        }

        /// <summary>
        /// The engine's session is read again from the (deleted) save file when next played.
        /// </summary>
        public override void resetSession(TournamentSession tsession)
        {
            base.resetSession(tsession);
            playing = null;
        }
    }
}
