/*
 * A panel for setting up deal generation: a hand condition for each seat, a convention card and
 * point count for each partnership, a deal seed, a number of deals, and an auction typed on a
 * small keyboard window. The constructor fills these from the shared settings only when game data
 * exists and is in deal-generator mode. The seed and deal-count boxes check typed and pasted text
 * before it is accepted, and beep and reject it when it is invalid. The keyboard window reports
 * each call back through MakeCall, which keeps a QUESTION_MARK entry at the end of calls and
 * redraws the auction box.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.Properties;
using BridgeBaron.Types;

namespace BridgeBaron.GUI
{
    public partial class DealGenerator : iKeyBoardDelegate
    {
        /// <summary>
        /// The four seat condition controls, in North, East, South, West order; the list stays
        /// empty outside generator mode.
        /// </summary>
        public Collection<DealGeneratorHandCond> Conditions_Player = new Collection<DealGeneratorHandCond>();
        /// <summary>
        /// Auction calls as Call values; while editing, a QUESTION_MARK is kept as the last entry.
        /// </summary>
        public ObservableCollection<int> calls = new ObservableCollection<int>();
        public string _showcontrolstr = BBStrings.GetString("Generator");
        public string ShowControlStr
        {
            get
            {
                return _showcontrolstr;
            }
        }

        public DealGenerator()
        {
            InitializeComponent();
            DealGeneratorPartnerCond_NS.DataContext = SettingsSingletonModel.Instance;
            DealGeneratorPartnerCond_EW.DataContext = SettingsSingletonModel.Instance;
            if (GameManager.gameData == null) return;
            if (!GameManager.gameData.DealGeneratorMode) return;
            Conditions_Player.Add(DealGeneratorHandCond_North);
            Conditions_Player.Add(DealGeneratorHandCond_East);
            Conditions_Player.Add(DealGeneratorHandCond_South);
            Conditions_Player.Add(DealGeneratorHandCond_West);
            // The starting seed is a random number from 1 up to MaxShortDealNumber.
            DealSeed.Text = GameData.LongRandom(1, Settings.Default.MaxShortDealNumber, new Random()).ToString();
            
            // Selects the card whose name matches the stored setting; if none matches, the
            // selection is left unchanged, and if several match, the last one wins.
            foreach (object item in DealGeneratorPartnerCond_NS.Items)
                if (((ConventionCard)item).Name == SettingsSingletonModel.Instance.NSConventionCard)
                    DealGeneratorPartnerCond_NS.SelectedItem = item;

            foreach (object item in DealGeneratorPartnerCond_EW.Items)
                if (((ConventionCard)item).Name == SettingsSingletonModel.Instance.EWConventionCard)
                    DealGeneratorPartnerCond_EW.SelectedItem = item;

            PointCountNS.SelectedIndex = SettingsSingletonModel.Instance.NSPointCount;
            PointCountEW.SelectedIndex = SettingsSingletonModel.Instance.EWPointCount;
        }

        private void NumberOFDeals_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The candidate text is the current text with the selection removed and the typed
            // text put at the caret. A typed character that replaces a selection is checked as a
            // replacement, not as an addition.
            if (!IsValidNumberOfDeals(((TextBox) sender).Text.Remove(((TextBox) sender).SelectionStart, ((TextBox) sender).SelectionLength).Insert(((TextBox) sender).SelectionStart, e.Text)))
            {
                Console.Beep();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The pasted text is checked as if appended to the whole current text, whatever the caret
        /// or selection; data that is not a string is always rejected.
        /// </summary>
        private void NumberOFDeals_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string pasteText = (String)e.DataObject.GetData(typeof(String));
                if (IsValidNumberOfDeals(((TextBox) sender).Text + pasteText))
                    return;
            }

            Console.Beep();
            e.CancelCommand();
        } 

        /// <summary>
        /// Accepts only whole numbers from 1 to MaxNumberOfGeneratedDeals; text that is not a
        /// number, such as an empty string or "abc", or that overflows a long, throws and returns
        /// false, so "0" is rejected and "5" is accepted when the maximum is at least 5.
        /// </summary>
        private bool IsValidNumberOfDeals(String text)
        {
            try
            {
                if (Convert.ToInt64(text) > 0 && Convert.ToInt64(text) <= Settings.Default.MaxNumberOfGeneratedDeals)
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// The candidate is the current text with the selected text removed, plus the typed text
        /// appended at the end; with nothing selected, spaces are removed instead. For example,
        /// "123" with "2" selected and "9" typed is checked as "139".
        /// </summary>
        private void DealSeed_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string s = " ";
            if (((TextBox)sender).SelectedText != null && ((TextBox)sender).SelectedText.Length != 0)
                s = ((TextBox)sender).SelectedText;
            if (!GameData.IsValidShortDeal(((TextBox) sender).Text.Replace(s, "") + e.Text))
            {
                Console.Beep();
                e.Handled = true;
            }
        }

        private void DealSeed_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string pasteText = (String)e.DataObject.GetData(typeof(String));
                if (GameData.IsValidShortDeal(((TextBox) sender).Text + pasteText))
                    return;
            }

            Console.Beep();
            e.CancelCommand();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            GameManager.Instance.StartGeneratingDeals();
        }

        /// <summary>
        /// Moves the QUESTION_MARK to the end of calls, redraws the auction for the chosen dealer,
        /// then opens the keyboard modally with this panel as its delegate.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            calls.Remove(Call.QUESTION_MARK);
            calls.Add(Call.QUESTION_MARK);
            AuctionBox.LoadAuction(calls, CBox_Dealer.SelectedIndex);
            MiniKeyBoardWindow keyboard = new MiniKeyBoardWindow {AuctionKeyBoard = {Delegate = this}};
            keyboard.ShowDialog();
        }

        public void MakeCall(int call)
        {
            // The -1 code from the keyboard is stored as INVALID_BID; afterwards a QUESTION_MARK
            // is added unless the added call is itself one.
            calls.Remove(Call.QUESTION_MARK);
            if (call == -1)
                calls.Add(Call.INVALID_BID);
            else
                calls.Add(call);
            if (calls.Count == 0 || calls.Count > 0 && calls[calls.Count - 1] != Call.QUESTION_MARK)
                calls.Add(Call.QUESTION_MARK);
            AuctionBox.LoadAuction(calls, CBox_Dealer.SelectedIndex);
        }

        public void Undo()
        {
        }

        public void AuctionHint()
        {
        }

        private void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Clearing also removes the QUESTION_MARK, so the auction box is redrawn empty.
            calls.Clear();
            AuctionBox.LoadAuction(calls, CBox_Dealer.SelectedIndex);
        }
    }
}
