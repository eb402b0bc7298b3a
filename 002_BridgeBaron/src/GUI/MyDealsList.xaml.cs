/*
 * A WPF user control for managing a list of deal library files and the deals inside the selected
 * file. The upper grid is bound to myDealLibrary.libraryFiles. Selecting a file loads its deals
 * through loadDealsFromEngine and binds them to the deals grid. Selecting a deal stores it in
 * GameManager.gameData and loads it on the table. The add and create handlers write each path to
 * Settings.Default.ListOfLibraryFiles and to the bound collection, then save the settings, and
 * removing a file takes it out of both. After a deal is added, edited or deleted, the file's deals
 * are reloaded and rebound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.Enum;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Properties;
using BridgeBaron.Types;
using Microsoft.Win32;
using System.Net;

namespace BridgeBaron.GUI
{
    public partial class MyDealsList : UserControl
    {
        /// <summary>
        /// Holds the library file collection the file grid is bound to; it is disposed in
        /// UserControl_Unloaded.
        /// </summary>
        public MyLibrary myDealLibrary = new MyLibrary();
      
        public MyDealsList()
        {
            InitializeComponent();

            DataGrid_AvailableFiles.ItemsSource = myDealLibrary.libraryFiles;

            // First() throws InvalidOperationException if the collection is empty, so the control
            // needs at least one library file when it is built.
            DataGrid_AvailableFiles.CurrentItem = myDealLibrary.libraryFiles.First();
            DataGrid_AvailableFiles.SelectedIndex = 0;
        }

        private void Button_AddFile_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode only a message is shown and no file dialog opens.
            if (SettingsSingletonModel.Instance.DemoMode)
            {
                MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoLibrary"), null, null, BBStrings.GetString("OK"));
                popper.ShowDialog();
            }
            else
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "Bridge Library (*.ppl; *.pbn)|*.ppl;*.pbn";

                if (dialog.ShowDialog() == true)
                {
                    // A path already in the saved list is not added a second time; the matching
                    // entry is selected in the grid instead.
                    if (!Settings.Default.ListOfLibraryFiles.Contains(dialog.FileName))
                    {
                        Settings.Default.ListOfLibraryFiles.Add(dialog.FileName);

                        // Add the new file to the Library
                        myDealLibrary.libraryFiles.Add(new LibraryFile(dialog.FileName));
                        // Saved after both collections are updated, so the next start rebuilds the
                        // same list.
                        Settings.Default.Save();
                    }
                    else
                    {
                        // If the path is in the settings but not in the grid collection, this
                        // returns null and nothing is selected.
                        LibraryFile existingFile = myDealLibrary.findLibraryByPath(dialog.FileName);
                        if (null != existingFile)
                        {
                            // Select the existing File in the list
                            DataGrid_AvailableFiles.SelectedItem = existingFile;                       
                            DataGrid_AvailableFiles.CurrentItem = existingFile;
                        }
                    }



                }

            }

        }

        private void Button_RemoveFile_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected file there is nothing to remove.
            if (DataGrid_AvailableFiles.SelectedItem == null)
                return;
    
            LibraryFile libToRemove = (LibraryFile)DataGrid_AvailableFiles.SelectedItem;
            // Only unregisters the file from the settings and the grid; nothing here touches the
            // file on disk.
            Settings.Default.ListOfLibraryFiles.Remove(libToRemove.FilePath);
            myDealLibrary.libraryFiles.Remove(libToRemove);
            Settings.Default.Save();

        }

        private void DataGrid_AvailableFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no current file, for example after the last one is removed, the deals grid is
            // cleared.
            if (((DataGrid)sender).CurrentItem == null)
            {
                DataGrid_Deals.ItemsSource = null;
            }
            else
            {
                LibraryFile libFile;
                // The selected item is used when there is one; otherwise the current item is used.
                if( null != DataGrid_AvailableFiles.SelectedItem)
                    libFile = (LibraryFile)DataGrid_AvailableFiles.SelectedItem;
                else
                    libFile = (LibraryFile)((DataGrid)sender).CurrentItem;

                // Passes false here, while the handlers that have just changed a file pass true.
                libFile.loadDealsFromEngine(false);
                DataGrid_Deals.ItemsSource = libFile.Deals;

                // Files whose path contains this text get their deals sorted by DisplayIndex in
                // descending order.
                if (libFile.FilePath.Contains("Deal Of The Week"))
                    DataGrid_Deals.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("DisplayIndex", ListSortDirection.Descending));
            }
        }

        private void DataGrid_Deals_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
        }

        private void Button_New_Deal_Click(object sender, RoutedEventArgs e)
        {
            LibraryFile newDealLibrary = null;
            // With no current file the first row is selected and used; on an empty grid that still
            // gives null, and the handler returns.
            if (DataGrid_AvailableFiles.CurrentItem == null)
            {
                DataGrid_AvailableFiles.SelectedIndex = 0;
                newDealLibrary = (LibraryFile)DataGrid_AvailableFiles.SelectedItem;
            }
            else 
                newDealLibrary = (LibraryFile)DataGrid_AvailableFiles.CurrentItem;

            if (newDealLibrary == null)
                return;

            // A null deal plus a file path opens the window for a new deal in that file; the edit
            // handler passes the deal and a null path instead.
            MyDealLibraryWindow libWindow = new MyDealLibraryWindow(null, newDealLibrary.FilePath);
            libWindow.Owner = Application.Current.MainWindow;

            // NewEditMode is true only while the modal dialog is open and is reset as soon as
            // ShowDialog returns.
            if( GameManager.gameData != null )
                GameManager.gameData.NewEditMode = true;

            bool? result = libWindow.ShowDialog();

            if (GameManager.gameData != null)
                GameManager.gameData.NewEditMode = false;

            // Reloaded after the dialog closes, so the grid shows what was saved to the file.
            newDealLibrary.loadDealsFromEngine(true);
            DataGrid_Deals.ItemsSource = newDealLibrary.Deals;

            if (newDealLibrary.FilePath.Contains("Deal Of The Week"))
                DataGrid_Deals.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("DisplayIndex", ListSortDirection.Descending));

         
        }

        private void Button_EditDeal_Click(object sender, RoutedEventArgs e)
        {
            // Editing needs a current deal in the deals grid.
            if (DataGrid_Deals.CurrentItem == null)
                return;

            LibraryDeal dealToEdit = (LibraryDeal)DataGrid_Deals.CurrentItem;

            MyDealLibraryWindow libWindow = new MyDealLibraryWindow(dealToEdit, null);
            libWindow.Owner = Application.Current.MainWindow;

            if (GameManager.gameData != null)
                GameManager.gameData.NewEditMode = true;

            bool? result = libWindow.ShowDialog();

            if (GameManager.gameData != null)
                GameManager.gameData.NewEditMode = false;

            LibraryFile updateLibrary = null;
            // The file to reload is the current file, or the selected one when there is no current
            // item.
            if (DataGrid_AvailableFiles.CurrentItem == null)
            {
                updateLibrary = (LibraryFile)DataGrid_AvailableFiles.SelectedItem;
            }
            else 
                updateLibrary = (LibraryFile)DataGrid_AvailableFiles.CurrentItem;

            updateLibrary.loadDealsFromEngine(true);
            DataGrid_Deals.ItemsSource = updateLibrary.Deals;

            if (updateLibrary.FilePath.Contains("Deal Of The Week"))
                DataGrid_Deals.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("DisplayIndex", ListSortDirection.Descending));
        }

        private void Button_DeleteDeal_Click(object sender, RoutedEventArgs e)
        {
            // Deleting needs both a current deal and a selected file, because the file's engine
            // and path are used to remove the deal.
            if (DataGrid_Deals.CurrentItem == null)
                return;

            if (DataGrid_AvailableFiles.SelectedItem == null)
                return;

            LibraryFile parentLibrary = (LibraryFile)DataGrid_AvailableFiles.SelectedItem;
            LibraryDeal dealToDelete = (LibraryDeal)DataGrid_Deals.CurrentItem;
            // The deal is removed by its index within the file, then the file is reloaded with
            // true so the grid matches the file.
            parentLibrary.engineDL.deleteDeal(parentLibrary.FilePath, dealToDelete.index);

            parentLibrary.loadDealsFromEngine(true);
            DataGrid_Deals.ItemsSource = parentLibrary.Deals;

            if (parentLibrary.FilePath.Contains("Deal Of The Week"))
                DataGrid_Deals.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("DisplayIndex", ListSortDirection.Descending));
        }

        private void DataGrid_Deals_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void Button_CreateFile_Click(object sender, RoutedEventArgs e)
        {
            // Demo mode blocks creating a file in the same way as adding one.
            if (SettingsSingletonModel.Instance.DemoMode)
            {
                MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoLibrary"), null, null, BBStrings.GetString("OK"));
                popper.ShowDialog();
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Bridge Library (*.ppl)|*.ppl";

                string fileName = null;
                if (dialog.ShowDialog() == true)
                {
                    // The chosen path is registered in the settings and the grid collection, then
                    // the settings are saved.
                    Settings.Default.ListOfLibraryFiles.Add(dialog.FileName);
                    myDealLibrary.libraryFiles.Add(new LibraryFile(dialog.FileName));
                    Settings.Default.Save();
                    fileName = dialog.FileName;
                }

            }

        }

        private void Button_FreePlay_Click(object sender, RoutedEventArgs e)
        {
            // Both play buttons need a selected deal and existing game data; they differ only in
            // ExtraHint, which is false here and true for strict play.
            if (DataGrid_Deals.SelectedItem == null || GameManager.gameData == null)
                return;

            GameManager.gameData.CurrentDeal = (LibraryDeal)DataGrid_Deals.SelectedItem;
            GameManager.gameData.ExtraHint = false;
            GameManager.Instance.startGame(false);
        }

        private void DataGrid_Deals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting a deal loads it on the table right away and switches the info view to its
            // second tab, index 1.
            if (((DataGrid)sender).CurrentItem == null || (GameManager.gameData == null))
                return;
            GameManager.gameData.CurrentDeal = (LibraryDeal)((DataGrid)sender).CurrentItem;
            GameManager.Instance.loadDeal();
            GameManager.Instance.TableWindow.InfoView.SelectedIndex = 1;
        }

        private void Button_StrictPlay_Click(object sender, RoutedEventArgs e)
        {
            if (DataGrid_Deals.SelectedItem == null || GameManager.gameData == null)
                return;

            GameManager.gameData.CurrentDeal = (LibraryDeal)DataGrid_Deals.SelectedItem;
            GameManager.gameData.ExtraHint = true;
            GameManager.Instance.startGame(false);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Releases the library when the control leaves the visual tree.
            myDealLibrary.Dispose();
        }

        private const string dealpplurl = "https://www.deals.example/web/dealoftheweek.ppl";

        private void Button_DownloadOnline_Click(object sender, RoutedEventArgs e)
        {
            // A fixed file name in the documents folder, so each download overwrites the last one;
            // the name contains the text that turns on the descending DisplayIndex sort.
            string dealFilePath = System.IO.Path.Combine(FileHelper.BridgeBaronDocuments,"Deal Of The Week.ppl");
            LibraryFile dealOfTheWeek = null;

            WebClient webDownload = new WebClient();
            try
            {
                // A failed download is ignored when a copy is left at this path from an earlier
                // download: that copy is registered and shown below. With no file, nothing is.
                webDownload.DownloadFile(new Uri(dealpplurl), dealFilePath);
            }
            catch (Exception)
            {
                if (!System.IO.File.Exists(dealFilePath))
                    return;
            }

            try
            {
                // The path is registered only the first time; on later downloads the file already
                // in the grid is looked up instead.
                if (!Settings.Default.ListOfLibraryFiles.Contains(dealFilePath))
                {
                    Settings.Default.ListOfLibraryFiles.Add(dealFilePath);

                    // Add the new file to the Library
                     dealOfTheWeek= new LibraryFile(dealFilePath);
                    myDealLibrary.libraryFiles.Add(dealOfTheWeek);
                    Settings.Default.Save();
                }
                else
                {
                    dealOfTheWeek = myDealLibrary.findLibraryByPath(dealFilePath);
                    
                }

                // The downloaded file is selected as both the selected and the current item, and a
                // descending DisplayIndex sort is added to the deals grid.
                if (null != dealOfTheWeek)
                {
                    // Select the existing File in the list
                    DataGrid_AvailableFiles.SelectedItem = dealOfTheWeek;
                    DataGrid_AvailableFiles.CurrentItem = dealOfTheWeek;
                    DataGrid_Deals.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("DisplayIndex", ListSortDirection.Descending));
                }
            }
            catch (Exception)
            {

            }

        }
        private void DataGrid_AvailableFiles_DragOver(object sender, DragEventArgs e)
        {

        }
    }
}
