/*
 * Shows the score of a bridge deal for the current player beside a grid of other players' results,
 * and lets the user pick one of those results to compare. LoadScore drives the page: it reads
 * everything from the static GameManager.gameData rather than from its dictionary argument. The
 * grid is bound one-way to BridgeMatch.CurrentPlayerToOpponent. The selected row becomes the
 * DataContext of T2Result and GTScore, set both by LoadScore and by the grid's selection handler.
 * Once every board of the match has been played, the Next Deal button is swapped for Save Match.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.Utilities;
using BridgeBaron.Models;
using System.Web.Script.Serialization;
using System.Diagnostics.CodeAnalysis;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for BridgeMatchScore.xaml
    /// </summary>
    public partial class BridgeMatchScore : Page, iExtraFrame
    {

        /// <summary>
        /// Created on the first LoadScore call only; later calls refresh the grid instead of
        /// binding it again.
        /// </summary>
        System.Windows.Data.Binding TListBinding = null;

        public BridgeMatchScore(GameData context)
        {
            InitializeComponent();
            // The constructor's GameData serves only the XAML bindings; LoadScore reads
            // GameManager.gameData.
            this.DataContext = context;
        }
        
        /********************************EVENT DECLARATIONS******************/
        private void LoadNextDeal(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.startGame(true);
        }

        public void LoadScore(Dictionary<string, string> score)
        {
            // Reset on every call, so Save Match shows only when the board check below holds on
            // this call.
            NextDeal_Button.Visibility = Visibility.Visible;
            SaveMatch_Button.Visibility = Visibility.Hidden;

            if (TListBinding == null)
            {
                TListBinding = new System.Windows.Data.Binding("CurrentPlayerToOpponent");
                TListBinding.Source = GameManager.gameData.BridgeMatch;
                TListBinding.Mode = System.Windows.Data.BindingMode.OneWay;
                System.Windows.Data.BindingOperations.SetBinding(this.DataGrid_OtherScores, DataGrid.ItemsSourceProperty, TListBinding);
            }
            else
            {
                // Re-reads the grid's items from the existing binding so updated results show
                // without a second binding.
                this.DataGrid_OtherScores.Items.Refresh();
            }

            if (GameManager.gameData.BridgeMatch.CurrentPlayer != null)
            {
                lT1Result.Content = GameManager.gameData.BridgeMatch.CurrentPlayer.Name;
                t1b.Content = GameManager.gameData.BridgeMatch.CurrentPlayer.Bonus;
                t1o.Content = GameManager.gameData.BridgeMatch.CurrentPlayer.OverUnder;
                t1t.Content = GameManager.gameData.BridgeMatch.CurrentPlayer.TrickScore;
                this.BindingRichText_Contract.Document = GameManager.gameData.BridgeMatch.CurrentPlayer.ContractDoc;

                // Cleared first so a row from an earlier deal is not left on screen when no row
                // ends up selected.
                T2Result.DataContext = null;
                GTScore.DataContext = null;

                if (DataGrid_OtherScores.SelectedItem == null)
                {
                    // With no selection, index 1 is picked, not index 0. With three rows the
                    // second row is shown, and with a single row nothing is selected.
                    if (this.DataGrid_OtherScores.Items.Count > 1)
                    {
                        DataGrid_OtherScores.SelectedItem = DataGrid_OtherScores.Items[1];
                    }
                }

                if (DataGrid_OtherScores.SelectedItem != null)
                {
                    T2Result.DataContext = DataGrid_OtherScores.SelectedItem;
                    GTScore.DataContext = DataGrid_OtherScores.SelectedItem;
                }

                // For example, NumberOfBoards 8 and playedBoards 8 mean the match is complete, so
                // Save Match replaces Next Deal.
                if (GameManager.gameData.BridgeMatch.NumberOfBoards
                    == GameManager.gameData.BridgeMatch.CurrentPlayer.playedBoards)
                {
                    NextDeal_Button.Visibility = Visibility.Hidden;
                    SaveMatch_Button.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // With no current player, every field is blanked and SelectedIndex -1 deselects
                // the grid.
                lT1Result.Content = "";
                t1b.Content = "";
                t1o.Content = "";
                t1t.Content = "";
                this.BindingRichText_Contract.Document = null;

                T2Result.DataContext = null;
                GTScore.DataContext = null;
                DataGrid_OtherScores.SelectedIndex = -1;
            }
        }

        public void LoadInterpretation(Dictionary<string, string> auctionInterpretation)
        {
        }

        public void ShowComulative(bool comulative, BridgeBaron.Models.TournamentSession tsession)
        {
        }

        private void DuplicateScorePage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void DetailsButton_Click(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.ShowDealReviewCompareWindow();
        }

        private void NextDealButton_Click(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.startGame(true);
        }

        private void DataGrid_OtherScores_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads CurrentItem rather than SelectedItem. A null current item keeps the previous
            // DataContext instead of clearing it.
            if (((DataGrid)sender).CurrentItem == null) return;
            T2Result.DataContext = ((DataGrid)sender).CurrentItem;
            GTScore.DataContext = ((DataGrid)sender).CurrentItem;
        }

        private void SaveMatch_Button_Click(object sender, RoutedEventArgs e)
        {
            // Save Match goes on to pick a new deal through GameManager rather than calling
            // startGame.
            GameManager.Instance.pickNewDeal();
        }

        public void ClearCurrentDuplicate()
        {
        }      
        
    }
}
