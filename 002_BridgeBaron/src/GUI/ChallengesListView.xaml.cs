/*
 * Lists challenge bundles from GameManager.Instance in one grid, newest Year first, and shows the
 * deals of the chosen bundle in a second grid. Selecting a deal loads it through GameManager for
 * preview, while double-clicking it or pressing the button stores it as gameData.CurrentChallenge
 * and starts a game. The bundle grid is bound only when game data exists and challenges mode is
 * on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Models;
using System.ComponentModel;
using System.Windows.Data;
using BridgeBaron.Types;

namespace BridgeBaron.GUI {
  public partial class ChallengesListView : UserControl {
    public string ShowControlStr => _showcontrolstr;
   
    /// <summary>
    /// Localized prompt read from BBStrings once, when the control is constructed.
    /// </summary>
    public string _showcontrolstr = BBStrings.GetString("PickChallenge");

    public ChallengesListView() {
      InitializeComponent();
      // Without game data, or outside challenges mode, the bundle grid stays unbound and unsorted.
      if ( GameManager.gameData == null ) return;

      if ( !GameManager.gameData.ChallengesMode ) return;

      var b = new Binding( "Challenges" ) {
        Source = GameManager.Instance,
        Mode = BindingMode.OneWay
      };

      BindingOperations.SetBinding( DataGrid_AvailableChallenges, ItemsControl.ItemsSourceProperty, b );

      // The sort acts on the grid's view, so Items[0] in Button_Click is the bundle with the
      // highest Year.
      DataGrid_AvailableChallenges.Items.SortDescriptions.Add( new SortDescription( "Year", ListSortDirection.Descending ) );
    }

    private void selectedDataGrid_MouseDoubleClick_Bundle( object sender, MouseButtonEventArgs e ) {
      if ( ( (DataGridRow)sender ).Item == null ) return;

      DataGrid_Deals.ItemsSource = ( (ChallengeBundle)( (DataGridRow)sender ).Item ).Challenges;
      GroupBox_Sessions.Header = ( (ChallengeBundle)( (DataGridRow)sender ).Item ).DisplayName;
    }

    private void DataGrid_AvailableChallenges_SelectionChanged( object sender, SelectionChangedEventArgs e ) {
      // CurrentItem is null when the grid has no current row, so nothing is replaced.
      if ( ((DataGrid)sender).CurrentItem == null ) return;

      DataGrid_Deals.ItemsSource = ( (ChallengeBundle)((DataGrid)sender).CurrentItem ).Challenges;
      GroupBox_Sessions.Header = ((ChallengeBundle)((DataGrid)sender).CurrentItem).DisplayName;
    }

    private void selectedDataGrid_MouseDoubleClick_Deal( object sender, MouseButtonEventArgs e ) {
      if ( ((DataGridRow)sender).Item == null ) return;
      GameManager.gameData.CurrentChallenge = (Challenge)((DataGridRow)sender).Item;
      GameManager.Instance.startGame( false );
    }

    /// <summary>
    /// This only loads the deal and does not start play; a double-click or the button does that.
    /// </summary>
    private void DataGrid_Sessions_SelectionChanged( object sender, SelectedCellsChangedEventArgs e ) {
      if ( ((DataGrid)sender).CurrentItem == null ) return;
      GameManager.gameData.CurrentChallenge = (Challenge)((DataGrid)sender).CurrentItem;
      GameManager.Instance.loadDeal();
    }

    private void Button_Click( object sender, RoutedEventArgs e ) {
      // With no deal chosen, the button falls back to the first deal of the first bundle. It stops
      // without starting if there are no bundles, or if that bundle has no deals.
      if ( DataGrid_Deals.SelectedItem == null ) {
        if ( DataGrid_AvailableChallenges.Items.Count == 0 ) return;
        DataGrid_AvailableChallenges.SelectedItem = DataGrid_AvailableChallenges.Items[0];
        DataGrid_AvailableChallenges.SelectedIndex = 0;		
        DataGrid_Deals.ItemsSource = ( (ChallengeBundle)DataGrid_AvailableChallenges.Items[0] ).Challenges;
        GroupBox_Sessions.Header = ( (ChallengeBundle)DataGrid_AvailableChallenges.Items[0] ).DisplayName;      	  
        if ( DataGrid_Deals.Items.Count == 0 ) return;
        DataGrid_Deals.SelectedItem = DataGrid_Deals.Items[0];
        DataGrid_Deals.SelectedIndex = 0;        
      }
      // When a deal was already selected, the fallback is skipped and that deal is played.
      GameManager.gameData.CurrentChallenge = (Challenge)DataGrid_Deals.SelectedItem;
      GameManager.Instance.startGame( false );
    }

    private void Button_Click_1( object sender, RoutedEventArgs e ) {
    }
  }
}
