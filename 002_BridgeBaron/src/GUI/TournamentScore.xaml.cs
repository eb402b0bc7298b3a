/*
 * A WPF page that shows tournament scores in two grids, bound one-way in the constructor to the
 * current session's overall and board scores on the shared GameManager.gameData. ShowComulative
 * then picks the tab and sets the header and column labels for a given session, and the
 * iExtraFrame members do nothing here.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using BridgeBaron.Types;
using BridgeBaron.GUI;
using BridgeBaron.Models;
using BridgeBaron.Engine;

namespace BridgeBaron.GUI
{
	/// <summary>
	/// Interaction logic for TournamentScore.xaml
	/// </summary>
	public partial class TournamentScore : Page, iExtraFrame
	{
		public TournamentScore()
		{
			InitializeComponent();

			// Bind tournament score
			Binding scorebind = new Binding("CurrentSessionScore");
			scorebind.Source = BridgeBaron.Models.GameManager.gameData;
			// OneWay means the grids pick up changes from the game data but never write edits back
			// to it.
			scorebind.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(DataGrid_Overall, ItemsControl.ItemsSourceProperty, scorebind);

			// Bind board score
			Binding boardscorebind = new Binding("CurrentSessionBoardScore");
			boardscorebind.Source = BridgeBaron.Models.GameManager.gameData;
			boardscorebind.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(DataGrid_Board, ItemsControl.ItemsSourceProperty, boardscorebind);
		}

		public void ShowComulative(bool comulative, TournamentSession tsession)
		{
			// Tab index 1 is the cumulative view and index 0 the other one.
			if (comulative)
			{
				ScoreTab.SelectedIndex = 1;
			}
			else
			{
				ScoreTab.SelectedIndex = 0;
			}

			// With a null session only the tab changes, so the headers keep their previous text.
			if (tsession != null)
			{
				if (tsession.tournament != null)
				{
					GroupBox.Header = string.Format("{0}\n{1}", tsession.tournament.DisplayName, tsession.Name);
				}
				else
				{
					GroupBox.Header = string.Format("{0}", tsession.Name);
				}

				Tab_Overall.Header = string.Format(BBStrings.GetString("OverallBoards"), tsession.BoardsPlayed);

				// A scoring method of 0 labels points as MPs and shows the percentage column; any
				// other value labels them as IMPs and hides that column.
				if (tsession.ScoringMethod == 0)
				{
					OverallPointsColumn.Header = BBStrings.GetString("MPs");
					Board_Points_Column.Header = BBStrings.GetString("MPs");
					OverallPercentColumn.Visibility = Visibility.Visible;
				}
				else
				{
					OverallPointsColumn.Header = BBStrings.GetString("IMPs");
					Board_Points_Column.Header = BBStrings.GetString("IMPs");
					OverallPercentColumn.Visibility = Visibility.Collapsed;
				}
			}
		}

		#region iExtraFrame members

		/// <summary>
		/// Empty bodies, so calls through iExtraFrame have no effect on this page.
		/// </summary>
		public void LoadInterpretation(Dictionary<string, string> auctionInterpretation)
		{
		}

		public void LoadScore(Dictionary<string,string> score)
		{

		}

		public void ClearCurrentDuplicate()
		{
		}

		#endregion
	}
}
