/*
 * Code-behind for a WPF control where the player picks, adds, removes or creates a bridge match
 * file and sees its head-to-head scores. The match paths persist in
 * Properties.Settings.Default.ListofMatches and are mirrored by an in-memory list bound to the
 * combo box. Selecting a match loads its info, rebuilds a score DataTable from MatrixMatchScores
 * and subscribes to that match's MatchSaved event, so later saves refresh the grid. Starting play
 * either creates a match from the new-match panel or uses the selected one, then fills gameData's
 * deal numbers and hands control to GameManager. The deal-number box accepts only integer text,
 * whether typed or pasted.
 */
using BridgeBaron.Enum;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BridgeBaron.Models;
using Awesomium.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using BridgeBaron.Logging;
using BridgeBaron.Types;
using Microsoft.Win32;


namespace BridgeBaron.GUI
{
    public partial class MyBridgeMatches
    {
        #region Fields

        /// <summary>
        /// Separator between the two sides of each score pair, as in "3 - 1".
        /// </summary>
        private const string ScoreSplitter = @" - ";
        public string ShowControlStr
        {
            get { return _showcontrolstr; }
        }
        /// <summary>
        /// Its bridgeMatchFiles list feeds the combo box; add and remove handlers change the same
        /// path here and in the settings list, and the collection is disposed on unload.
        /// </summary>
        public BridgeMatchFiles myBridgeMatchFiles = new BridgeMatchFiles();
        /// <summary>
        /// Localized name passed to createMatchInfo and AddPlayer as the local player's name when
        /// play starts.
        /// </summary>
        string playerName = BBStrings.GetString("You");
        public string _showcontrolstr = BBStrings.GetString("PickMatch");
        #endregion

        #region Initialization

        public MyBridgeMatches()
        {
            InitializeComponent();
            // Nothing is bound unless game data exists and bridge-match mode is on.
            if (GameManager.gameData == null) return;
            if (!GameManager.gameData.BridgeMatchMode) return;

            if (SettingsSingletonModel.Instance.SavedUser != null) TextBox_Yourname.Text = SettingsSingletonModel.Instance.SavedUser;
            ComboBox_BridgeMatch.ItemsSource = myBridgeMatchFiles.bridgeMatchFiles;
            DataContext = GameManager.gameData;

            // With no saved matches the combo box stays empty and no score grid is built.
            if (myBridgeMatchFiles.bridgeMatchFiles.Count == 0)
            {
                return;
            }
            try
            {
                // Any exception raised while selecting the first entry, including one from a
                // selection handler, is swallowed so construction still completes.
                ComboBox_BridgeMatch.SelectedItem = myBridgeMatchFiles.bridgeMatchFiles.First();
                ComboBox_BridgeMatch.SelectedIndex = 0;
            }
            catch (Exception) { };

        }
        /// <summary>
        /// Runs when the selected match raises MatchSaved: it reloads with loadMatchInfo(true) and
        /// rebuilds the grid so the saved results appear.
        /// </summary>
        void MyBridgeMatches_MatchSaved(BridgeMatchFile match)
        {
            match.loadMatchInfo(true);
            SetupScoreGrid(match);
        }
        /// <summary>
        /// Subscribed only to a newly created match in Button_FreePlay_Click; that match was
        /// appended to the list, so selecting the last entry selects it.
        /// </summary>
        void MyBridgeMatches_NewMatchSaved(BridgeMatchFile match)
        {
            ComboBox_BridgeMatch.SelectedItem = myBridgeMatchFiles.bridgeMatchFiles.Last();
            ComboBox_BridgeMatch.SelectedIndex = myBridgeMatchFiles.bridgeMatchFiles.Count - 1;
        }

        #endregion

        #region Ui Events

        private void Button_AddFile_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode a message box is shown and no file dialog opens.
            if (SettingsSingletonModel.Instance.DemoMode)
            {
                MessagePopper messagePopper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoMatch"), null, null, BBStrings.GetString("OK"));
                messagePopper.ShowDialog();
                return;
            }
            OpenFileDialog fileFialog = new OpenFileDialog();
            fileFialog.Filter = "Bridge Baron Match  (*.mtc; *.mtx)|*.mtc;*.mtx";
            Nullable<bool> res = fileFialog.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true continues, while false or
            // null does nothing.
            if (res == true)
            {
                // The settings list acts as the duplicate check: a new path is saved, wrapped in a
                // BridgeMatchFile, appended and selected, while a known path only reselects its
                // existing entry.
                if (!BridgeBaron.Properties.Settings.Default.ListofMatches.Contains(fileFialog.FileName))
                {
                    Properties.Settings.Default.ListofMatches.Add(fileFialog.FileName);
                    Properties.Settings.Default.Save();
                    myBridgeMatchFiles.bridgeMatchFiles.Add(new BridgeMatchFile(fileFialog.FileName));
                    ComboBox_BridgeMatch.SelectedItem = myBridgeMatchFiles.bridgeMatchFiles.Last();
                    ComboBox_BridgeMatch.SelectedIndex = myBridgeMatchFiles.bridgeMatchFiles.Count - 1;
                }
                else // exists in the list, so just select it
                {
                    var foundfile = myBridgeMatchFiles.findMatchByPath(fileFialog.FileName);
                    if (foundfile != null)
                        ComboBox_BridgeMatch.SelectedItem = foundfile;
                }
            }
        }



        private void Button_CreateFile_Click(object sender, RoutedEventArgs e)
        {
            // Shuffles a fresh deal before the panel opens; Button_FreePlay_Click later reads the
            // panel's visibility to decide between creating and reusing a match.
            GameManager.gameData.shuffle();
            StackPanel_NewMatch.Visibility = Visibility.Visible;
        }


        private void Button_RemoveFile_Click(object sender, RoutedEventArgs e)
        {
            if (ComboBox_BridgeMatch.SelectedItem == null) return;
            BridgeMatchFile file = (BridgeMatchFile)ComboBox_BridgeMatch.SelectedItem;
            // The path leaves both the saved settings and the in-memory list, and the score grid
            // is cleared because its match is gone.
            Properties.Settings.Default.ListofMatches.Remove(file.FilePath);
            Properties.Settings.Default.Save();
            myBridgeMatchFiles.bridgeMatchFiles.Remove(file);
            ComboBox_BridgeMatch.ItemsSource = myBridgeMatchFiles.bridgeMatchFiles;
            ScoreGrid.ItemsSource = null;
        }


        private void DataGrid_AvailableFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Moves the MatchSaved subscription from the previous match to the new one, so only
            // the shown match's saves rebuild the grid.
            if (e.RemovedItems.Count > 0)
            {
                var oldfile = e.RemovedItems[0] as BridgeMatchFile;
                if (oldfile != null) oldfile.MatchSaved -= MyBridgeMatches_MatchSaved;
                oldfile.MatchSaved -= MyBridgeMatches_NewMatchSaved;
            }
            if (e.AddedItems.Count > 0)
            {
                var newfile = e.AddedItems[0] as BridgeMatchFile;
                if (newfile != null) newfile.MatchSaved += MyBridgeMatches_MatchSaved;
            }
            // When nothing is selected, the combo box source is detached and no grid is built.
            if (((ComboBox)sender).SelectedItem == null)
            {
                ComboBox_BridgeMatch.ItemsSource = null;
                return;
            }
            BridgeMatchFile file = (BridgeMatchFile)((ComboBox)sender).SelectedItem;
            // SetupScoreGrid still forces loadMatchInfo(true) if the matrix is null after this
            // load; the BoardLabel notification refreshes whatever binds to that property.
            file.loadMatchInfo(false);
            SetupScoreGrid(file);
            GameManager.gameData.NotifyPropertChanged("BoardLabel");
        }


        /// <summary>
        /// Builds an n-by-n table, where n is the matrix's first dimension, in this order: columns,
        /// blank rows, then pairwise data. With fewer than two players it returns before binding,
        /// so any earlier grid content stays.
        /// </summary>
        void SetupScoreGrid(BridgeMatchFile file)
        {
            DataTable table = new DataTable();
            if (file.MatrixMatchScores == null) file.loadMatchInfo(true);
            int playersCount = file.MatrixMatchScores.GetLength(0);
            if (playersCount <= 1) return;
            GenerateColumns(file, table, playersCount);
            GenerateRows(playersCount, table);
            FillData(file, playersCount, table);
            ScoreGrid.ItemsSource = table.DefaultView;
        }

        /// <summary>
        /// Each score cell holds three lines, Boards, Imps and Raw, each written as "left - right"
        /// to line up with the label cell "MPs / IMPs / Score". Each write has its own try, so an
        /// exception on one pair leaves only that cell unchanged.
        /// </summary>
        private static void FillData(BridgeMatchFile file, int playersCount, DataTable table)
        {
            DataRow row1 = table.Rows[playersCount - 1];
            string s1 = BBStrings.GetString("MPs") + Environment.NewLine + BBStrings.GetString("IMPs") + Environment.NewLine + BBStrings.GetString("Score");
            row1[playersCount - 1] = s1;

            // First pass: entry [i, n-1] goes to column 0 with p1 first and to row 0 with p2
            // first. For n = 3, [0,2] fills (1,0) and (0,1), and [1,2] fills (2,0) and (0,2).
            for (int i = 0; i < playersCount - 1; i++)
            {
                try
                {
                    DataRow row = table.Rows[i + 1];
                    row[0] = file.MatrixMatchScores[i, playersCount - 1].p1.Boards + ScoreSplitter + file.MatrixMatchScores[i, playersCount - 1].p2.Boards +
                              Environment.NewLine +
                              file.MatrixMatchScores[i, playersCount - 1].p1.Imps + ScoreSplitter + file.MatrixMatchScores[i, playersCount - 1].p2.Imps +
                              Environment.NewLine +
                              file.MatrixMatchScores[i, playersCount - 1].p1.Raw + ScoreSplitter + file.MatrixMatchScores[i, playersCount - 1].p2.Raw;
                }
                catch (Exception) { }

                try
                {
                    DataRow row = table.Rows[0];
                    row[i + 1] = file.MatrixMatchScores[i, playersCount - 1].p2.Boards + ScoreSplitter + file.MatrixMatchScores[i, playersCount - 1].p1.Boards +
                                  Environment.NewLine +
                                  file.MatrixMatchScores[i, playersCount - 1].p2.Imps + ScoreSplitter + file.MatrixMatchScores[i, playersCount - 1].p1.Imps +
                                  Environment.NewLine +
                                  file.MatrixMatchScores[i, playersCount - 1].p2.Raw + ScoreSplitter + file.MatrixMatchScores[i, playersCount - 1].p1.Raw;
                }
                catch (Exception) { }
            }
            //fill between sets
            for (int i = 0; i < playersCount - 1; i++)
            {
                // Entry [i, j] goes to cell (i+1, j+1) with p1 first and to its mirror (j+1, i+1)
                // with p2 first. For n = 3 and i = 1, [1,0] fills (2,1) and (1,2), and [1,1]
                // writes (2,2) twice, the second write winning.
                for (int j = 0; j < i + 1; j++)
                {
                    if (j == playersCount - 1) continue;
                    try
                    {
                        DataRow row = table.Rows[i + 1];
                        row[j + 1] = file.MatrixMatchScores[i, j].p1.Boards + ScoreSplitter + file.MatrixMatchScores[i, j].p2.Boards +
                                      Environment.NewLine +
                                      file.MatrixMatchScores[i, j].p1.Imps + ScoreSplitter + file.MatrixMatchScores[i, j].p2.Imps +
                                      Environment.NewLine +
                                      file.MatrixMatchScores[i, j].p1.Raw + ScoreSplitter + file.MatrixMatchScores[i, j].p2.Raw;
                    }
                    catch (Exception) { }
                    try
                    {
                        DataRow row = table.Rows[j + 1];
                        row[i + 1] = file.MatrixMatchScores[i, j].p2.Boards + ScoreSplitter + file.MatrixMatchScores[i, j].p1.Boards +
                                      Environment.NewLine +
                                      file.MatrixMatchScores[i, j].p2.Imps + ScoreSplitter + file.MatrixMatchScores[i, j].p1.Imps +
                                      Environment.NewLine +
                                      file.MatrixMatchScores[i, j].p2.Raw + ScoreSplitter + file.MatrixMatchScores[i, j].p1.Raw;
                    }
                    catch (Exception) { }
                }
                // The diagonal cell (i, i) gets the label text after the inner loop, which
                // overwrites the score the previous iteration wrote there.
                DataRow row2 = table.Rows[i];
                string s2 = BBStrings.GetString("MPs") + Environment.NewLine + BBStrings.GetString("IMPs") + Environment.NewLine + BBStrings.GetString("Score");
                row2[i] = s2;
            }
        }

        private static void GenerateRows(int playersCount, DataTable table)
        {
            // Each row starts as n nulls, so any cell the fill step does not reach stays empty.
            for (int i = 0; i < playersCount; i++) table.Rows.Add(new object[playersCount]);
        }

        /// <summary>
        /// Column names are player Index values, which must be distinct because Columns.Add throws
        /// on a duplicate name; captions carry the display names. Column 0 comes from [n-1,0].p1,
        /// and column i+1 comes from [n-1,i].p2.
        /// </summary>
        private static void GenerateColumns(BridgeMatchFile file, DataTable table, int playersCount)
        {
            string TmpString;
            DataColumn dc = table.Columns.Add(file.MatrixMatchScores[playersCount - 1, 0].p1.Index.ToString(), typeof(string));
            dc.Caption = file.MatrixMatchScores[playersCount - 1, 0].p1.Name;
            for (int i = 0; i < playersCount - 1; i++)
            {
                // The caption falls back to "def" when the entry or its p2 is null.
                TmpString = "def";
                if (file.MatrixMatchScores[playersCount - 1, i] != null && file.MatrixMatchScores[playersCount - 1, i].p2 != null) TmpString = file.MatrixMatchScores[playersCount - 1, i].p2.Name;
                DataColumn dc1 = table.Columns.Add(file.MatrixMatchScores[playersCount - 1, i].p2.Index.ToString(), typeof(string));
                dc1.Caption = TmpString;
            }
        }

        private void DataGrid_Deals_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
        }

        private void DataGrid_Deals_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void Button_FreePlay_Click(object sender, RoutedEventArgs e)
        {
            //if creating a new match create an instanceof BridgeMatchFile, populate values and go
            if (StackPanel_NewMatch.Visibility == Visibility.Visible)
            {
                // The new match starts with a null path. createMatchInfo receives the board count
                // converted from ComboBox_NMB's shown item, the current gameData.dealnumber,
                // ComboBox_SM's index and the player name.
                myBridgeMatchFiles.bridgeMatchFiles.Add(new BridgeMatchFile(null));
                GameManager.gameData.BridgeMatch = myBridgeMatchFiles.bridgeMatchFiles.Last();
                // With this subscription, the match's first save selects it in the combo box.
                GameManager.gameData.BridgeMatch.MatchSaved += MyBridgeMatches_NewMatchSaved;
                GameManager.gameData.BridgeMatch.createMatchInfo(Convert.ToInt32(ComboBox_NMB.SelectionBoxItem), GameManager.gameData.dealnumber, ComboBox_SM.SelectedIndex, playerName);
            }
            else
            {
                // Without a selection, play does not start.
                if (ComboBox_BridgeMatch.SelectedItem == null)
                {
                    ComboBox_BridgeMatch.ItemsSource = null;
                    return;
                }
                GameManager.gameData.BridgeMatch = (BridgeMatchFile)ComboBox_BridgeMatch.SelectedItem;
            }
            StackPanel_NewMatch.Visibility = Visibility.Hidden;

            GameManager.gameData.BridgeMatch.AddPlayer(playerName);
            // Deal numbers run consecutively from ShortDealNumber; for example, 100 with
            // NumberOfBoards 4 gives 100, 101, 102 and 103.
            int dealnumber = GameManager.gameData.BridgeMatch.engineBM.ShortDealNumber;
            int numberofboards = GameManager.gameData.BridgeMatch.engineBM.NumberOfBoards;
            GameManager.gameData.dealNumbers.Clear();
            for (int x = 0; x < numberofboards; x++) GameManager.gameData.dealNumbers.Add(dealnumber + x);
            GameManager.gameData.dealNumbersPosition = -1; //reset board to first hand
            GameManager.Instance.loadDeal();
            GameManager.Instance.startGame(false);
        }


        private void DataGrid_Deals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void Button_StrictPlay_Click(object sender, RoutedEventArgs e)
        {
        }


        private void DealNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Changes are ignored until a bridge table exists. Text that does not convert
                // (empty, non-numeric or beyond Int32) is swallowed, and dealnumber keeps its
                // previous value.
                if (GameManager.Instance.bridgeTable == null) return;
                GameManager.gameData.dealnumber = Convert.ToInt32(DealNumber.Text);
            }
            catch (Exception)
            {
            }
        }

        private void ShuffleCardDeckAction(object sender, RoutedEventArgs e)
        {
            GameManager.gameData.shuffle();
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            StackPanel_NewMatch.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// DataGrid uses the DataTable column name, a player Index, as the header; this replaces it
        /// with the column's Caption, found through the first row, which exists whenever the table
        /// is bound.
        /// </summary>
        private void ScoreGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataRowView row = (sender as DataGrid).Items[0] as DataRowView;
            e.Column.Header = row.Row.Table.Columns[e.PropertyName].Caption;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Releases the match file collection when the control unloads.
            myBridgeMatchFiles.Dispose();
        }

        #endregion


        private void DealNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter arrives as "\r" and moves focus to the next control instead of being inserted.
            if (e.Text == "\r")
            {
                DealNumber.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                return;
            }
            try
            {
                // Only the newly typed text is parsed, not the whole box: digits pass, while
                // letters, a lone "-" or "+", or spaces throw and are blocked with a beep.
                int dealnumber = Convert.ToInt32(e.Text);
            }
            catch (Exception)
            {
                Console.Beep();
                e.Handled = true; //disallow all characters
            }
        }

        private void DealNumber_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Pasted text must convert to Int32 as a whole and is checked apart from the existing
            // text: "123" is pasted, while "12a" or "99999999999" is cancelled with a beep.
            // Non-text data is always cancelled.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                try
                {
                    int dealnumber = Convert.ToInt32((string)e.DataObject.GetData(typeof(string)));
                }
                catch (Exception)
                {
                    Console.Beep();
                    e.CancelCommand();
                }
            }
            else
            {
                Console.Beep();
                e.CancelCommand();

            }
        }
    }
}
