/*
 * A window for building or editing a library deal, driven by the shared MyDealManager singleton.
 * The main constructor creates four suit controllers and initialises the manager with the deal and
 * save path. It routes the table's hand controllers' mouse-ups to the manager and seats the
 * players. InfoView's selected index acts as a three-step flow: 0 edits hands, 1 runs the auction,
 * 2 saves, and Next and Back move between the steps while calling the matching manager action.
 * Closing disposes the manager and stores the window geometry in settings, which are read back
 * when the window initialises.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Controllers;
using BridgeBaron.Models;
using BridgeBaron.Properties;
using BridgeBaron.Types;

namespace BridgeBaron.GUI
{
    public partial class MyDealLibraryWindow
    {
        public SuitController spadeControler;
        public SuitController heartsControler;
        public SuitController diamondsControler;
        public SuitController clubsControler;

        /// <summary>
        /// Only builds the markup; the suit controllers stay null and the manager is not
        /// initialised.
        /// </summary>
        public MyDealLibraryWindow()
        {
            InitializeComponent();
        }

        public MyDealLibraryWindow(LibraryDeal ld, string saveToPath)
        {
            InitializeComponent();

            // Each suit gets its own index, from 3 for spades down to 0 for clubs.
            spadeControler = new SuitController(this, 3);
            heartsControler = new SuitController(this, 2);
            diamondsControler = new SuitController(this, 1);
            clubsControler = new SuitController(this, 0);

            // The manager is set up with the deal before its handlers are wired and the players
            // are seated.
            MyDealManager.Instance.EngineInit(this, ld, saveToPath);

            Table.leftHandController.MouseUp += MyDealManager.Instance.setLeftController;
            Table.topHandController.MouseUp += MyDealManager.Instance.setTopController;
            Table.rightHandController.MouseUp += MyDealManager.Instance.setRightController;
            Table.bottomHandController.MouseUp += MyDealManager.Instance.setBottomController;

            MyDealManager.Instance.seatPlayers(Table, 0, ld);


            // With no deal, the step and button text from the markup are kept; an existing deal
            // jumps straight to the save step.
            if (ld == null)
                return;
            
            Button_Next.Content = BBStrings.GetString("SaveDeal");
            InfoView.SelectedIndex = 2;
        }

        private void ActionSettings(object sender, RoutedEventArgs e)
        {

        }

        private void ActionSettings(object sender, TouchEventArgs e)
        {

        }

        private void ComboBox_Vulnerability_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection can change while the markup is still loading, before Table is assigned.
            if (Table == null)
                return;

            // The manager's bidding box window reference is dropped, then the table label copies
            // the chosen item's text.
            MyDealManager.Instance.BiddingBoxWindow = null;
            Table.VulnLabel.Content = ((string)((ComboBoxItem)ComboBox_Vulnerability.SelectedItem).Content).Clone();
        }

        private void ComboBox_Dealer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Table == null)
                return;

            MyDealManager.Instance.BiddingBoxWindow = null;
            Table.DealerLabel.Content = ((string)((ComboBoxItem)ComboBox_Dealer.SelectedItem).Content).Clone();
        }

        private  void Button_Click(object sender, RoutedEventArgs e)
        {
            // Next moves 0→1 and starts the auction, or 1→2, relabelling the button and preparing
            // to save; on step 2 it saves and stays there.
            if (InfoView.SelectedIndex == 0)
            {
                InfoView.SelectedIndex = 1;
                MyDealManager.Instance.StartOfAuction_Action();
            }
            else if (InfoView.SelectedIndex == 1)
            {
                Button_Next.Content = BBStrings.GetString("SaveDeal");
                InfoView.SelectedIndex = 2;
                MyDealManager.Instance.PrepareToSave();
            }
            else if (InfoView.SelectedIndex == 2)
            {
                MyDealManager.Instance.SaveDeal();
            }
        }

        private void Button_Back_Click(object sender, RoutedEventArgs e)
        {
            // Back always restores the "Next" label; from step 2 it restarts the auction on step
            // 1, from step 1 it returns to hand editing, and on step 0 only the label changes.
            Button_Next.Content = BBStrings.GetString("Next");
            if (InfoView.SelectedIndex == 2) {
                InfoView.SelectedIndex = 1;
                MyDealManager.Instance.StartOfAuction_Action();
            }
            else if (InfoView.SelectedIndex == 1)
            {
                InfoView.SelectedIndex = 0;
                MyDealManager.Instance.editHands();
            }
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The manager is disposed on every close, before the geometry is stored.
            MyDealManager.Instance.Dispose();

            // A minimized window's geometry is not stored, so the values from the last normal or
            // maximized close stay in settings.
            if (WindowState != WindowState.Minimized)
            {
                Settings1.Default.NewDealWindowWidth = Width;
                Settings1.Default.NewDealWindowLeft = Left;
                Settings1.Default.NewDealWindowTop = Top;
                Settings1.Default.NewDealWindowHeight = Height;
                Settings1.Default.NewDealWindowState = WindowState;
                Settings1.Default.Save();
            }
        }

        private void BridgeTableWindow_OnInitialized(object sender, EventArgs e)
        {
            // Applies the size, position and state stored by OnClosing.
            Width = Settings1.Default.NewDealWindowWidth;
            Left = Settings1.Default.NewDealWindowLeft;
            Top = Settings1.Default.NewDealWindowTop;
            Height = Settings1.Default.NewDealWindowHeight;
            WindowState = Settings1.Default.NewDealWindowState;
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
