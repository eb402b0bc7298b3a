/*
 * Code-behind for a user control that lists tournament bundles and their sessions. In tournaments
 * mode, the constructor binds the bundle grid one-way to the Tournaments property of
 * GameManager.Instance, sorts it newest year first, and restores the bundle saved in settings.
 * Choosing a bundle fills the session grid and saves its Name. Choosing or double-clicking a
 * session sets GameManager.gameData.CurrentSession and then loads a deal or starts a game. Other
 * handlers reset sessions, open the help page, and subscribe to download events that reload the
 * tournament lists, with each event handler unsubscribing itself when it runs.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using BridgeBaron.Helpers;
using BridgeBaron.Controllers;
using BridgeBaron.Properties;
using BridgeBaron.Models;
using BridgeBaron.Types;
using System.Diagnostics.CodeAnalysis;
namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for TournamentListView.xaml
    /// </summary>
    public partial class TournamentListView : UserControl
    {
        /// <summary>
        /// Read-only wrapper over _showcontrolstr; having no setter, it can only feed one-way
        /// bindings.
        /// </summary>
        public string ShowControlStr { get { return _showcontrolstr; } }

        public bool subscribed { get; set; }

        /// <summary>
        /// Looked up from BBStrings once per instance, when the field initializer runs.
        /// </summary>
        public string _showcontrolstr = BBStrings.GetString("SelectSession");
        public TournamentListView()
        {
            InitializeComponent();

            // Without game data, or outside tournaments mode, the grids are left unbound and
            // empty.
            if (GameManager.gameData == null)
                return;

            if (!GameManager.gameData.TournamentsMode)
                return;


            Binding myBinding = new Binding("Tournaments");
            myBinding.Source = GameManager.Instance;
            myBinding.Mode = BindingMode.OneWay;

            BindingOperations.SetBinding(DataGrid_AvailableTournaments, System.Windows.Controls.DataGrid.ItemsSourceProperty, myBinding);

            // The sort is added before the search below, so the loop walks bundles in their
            // displayed order.
            DataGrid_AvailableTournaments.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("TournamentYear", System.ComponentModel.ListSortDirection.Descending));


            // Restores the bundle whose Name matches the saved setting as both selected and
            // current, then shows its sessions with the first one current. With no match, nothing
            // is selected.
            foreach (TournamentBundle t in DataGrid_AvailableTournaments.Items)
            {
                if (t.Name == Settings.Default.CurrentTournamentBundle)
                {
                    DataGrid_AvailableTournaments.SelectedItem = t;
                    DataGrid_AvailableTournaments.CurrentItem = t;
                    DataGrid_Sessions.ItemsSource = t.TournamentSessions;
                    GroupBox_Sessions.Header = t.DisplayName;
                    DataGrid_Sessions.CurrentItem = DataGrid_Sessions.Items[0];
                    break;
                }
            }

        }

        private void selectedDataGrid_MouseDoubleClick_Tournament(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Uses the grid's CurrentItem rather than the event's added items. Saving the Name on
        /// every change lets the constructor restore this bundle the next time the control is
        /// built.
        /// </summary>
        private void DataGrid_AvailableTournaments_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the DataGrid has an actual item selected...
            if (((DataGrid)sender).CurrentItem != null)
            {
                DataGrid_Sessions.ItemsSource = ((TournamentBundle)(((DataGrid)sender).CurrentItem)).TournamentSessions;
                GroupBox_Sessions.Header = ((TournamentBundle)(((DataGrid)sender).CurrentItem)).DisplayName;
                DataGrid_Sessions.CurrentItem = DataGrid_Sessions.Items[0];
                // The first session is made both current and selected, so the start button finds a
                // selection without falling back.
                DataGrid_Sessions.SelectedIndex = 0;
                Settings.Default.CurrentTournamentBundle = ((TournamentBundle)(((DataGrid)sender).CurrentItem)).Name;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Attached to session rows, so sender is the DataGridRow and its Item is the session to
        /// start.
        /// </summary>
        private void selectedDataGrid_MouseDoubleClick_Session(object sender, MouseButtonEventArgs e)
        {
            if (((DataGridRow)sender).Item != null)
            {
                GameManager.gameData.CurrentSession = (TournamentSession)((DataGridRow)sender).Item;
                GameManager.Instance.startGame(false);
            }
        }

        /// <summary>
        /// Each change of the current row makes that session current and reloads its deal.
        /// </summary>
        private void DataGrid_Sessions_SelectionChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (((DataGrid)sender).CurrentItem != null)
            {
                GameManager.gameData.CurrentSession = (TournamentSession)(((DataGrid)sender).CurrentItem);
                GameManager.Instance.loadDeal();
            }
        }

        /// <summary>
        /// With no session selected, falls back to the first bundle in sorted order and its first
        /// session, mirroring the bundle selection handler, so the lines below have a session to
        /// use.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (DataGrid_Sessions.SelectedItem == null)
            {
                DataGrid_AvailableTournaments.SelectedItem = DataGrid_AvailableTournaments.Items[0];
                DataGrid_AvailableTournaments.SelectedIndex = 0;

                DataGrid_Sessions.ItemsSource = ((TournamentBundle)(DataGrid_AvailableTournaments.Items[0])).TournamentSessions;
                GroupBox_Sessions.Header = ((TournamentBundle)(DataGrid_AvailableTournaments.Items[0])).DisplayName;
                DataGrid_Sessions.CurrentItem = DataGrid_Sessions.Items[0];
                DataGrid_Sessions.SelectedIndex = 0;
            }


            // Unlike the row double-click, this path calls loadDeal itself before startGame.
            GameManager.gameData.CurrentSession = (TournamentSession)(DataGrid_Sessions.SelectedItem);
            GameManager.Instance.loadDeal();
            GameManager.Instance.startGame(false);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            if (DataGrid_Sessions.SelectedItem == null)
                return;
            GameManager.Instance.resetSession((TournamentSession)DataGrid_Sessions.SelectedItem);
            // Refresh re-reads the rows so the reset state shows without rebinding ItemsSource.
            DataGrid_Sessions.Items.Refresh();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            if (DataGrid_AvailableTournaments.SelectedItem == null)
                return;
            // Resets every session of the selected bundle, not just the selected session.
            GameManager.Instance.resetAllSessions((TournamentBundle)DataGrid_AvailableTournaments.SelectedItem);
            DataGrid_Sessions.Items.Refresh();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the Tournaments help page in the shared web view.
            WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("Tournaments.html")));
        }

        /// <summary>
        /// Subscribes to both download events on the Awesomium WebCore resource interceptor, cast
        /// to the app's ResourceInterceptor type, before the page loads, so a download that
        /// finishes is already observed.
        /// </summary>
        private void Button_Click_Subscribe(object sender, RoutedEventArgs e)
        {
            WebViewController.Instance.GetType();  
            ((ResourceInterceptor)Awesomium.Core.WebCore.ResourceInterceptor).TournamentDownloadComplete += DownloadComplete;
            ((ResourceInterceptor)Awesomium.Core.WebCore.ResourceInterceptor).CDTournamentDownloadComplete += CDDownloadComplete;
            WebViewController.Instance.loadURL(new Uri(" http://www.tournaments.example/web/ttry.php"));
        }

        /// <summary>
        /// Unsubscribes first, so one subscription yields one reload of the extra tournaments.
        /// </summary>
        public void DownloadComplete()
        {
            ((ResourceInterceptor)Awesomium.Core.WebCore.ResourceInterceptor).TournamentDownloadComplete -= DownloadComplete;
            GameManager.Instance.loadExtraTournaments();
        }

        /// <summary>
        /// Same pattern as DownloadComplete, but this handler reloads the main tournament list.
        /// </summary>
        public void CDDownloadComplete()
        {
            ((ResourceInterceptor)Awesomium.Core.WebCore.ResourceInterceptor).CDTournamentDownloadComplete -= CDDownloadComplete;
            GameManager.Instance.loadTournaments();
        }
    }
}
