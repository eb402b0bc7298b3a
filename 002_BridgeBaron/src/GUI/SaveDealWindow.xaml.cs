/*
 * A WPF dialog that copies the engine's current deal into a record and fills the footnote and
 * critical-trick pickers from that deal's auction and played tricks. On Save it checks that a name
 * and a description are given, writes the chosen footnotes and trick into the record, and appends
 * the record to the deals file. The save handler depends on the record and the combo lists that
 * the constructor builds. If saving fails, the error is shown and the window stays open.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using BridgeBaron.Models;
using BridgeBaron.Enum;
using BridgeBaron.Types;
using BridgeBaron.Helpers;

using BridgeBaronEngine;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for SaveDealWindow.xaml
    /// </summary>
    public partial class SaveDealWindow : Window
    {
        /// <summary>
        /// Formats one trick entry as its 1-based number followed by four card names. Loop index i
        /// yields number i+1.
        /// </summary>
        const string trickstr = "   {0}.   {1}  {2}  {3}  {4}";
        /// <summary>
        /// The record is created and filled in the constructor and bound to the tab. The save
        /// handler then changes it and appends it.
        /// </summary>
        volatile DealRecordWrapper dealRecord;
        
        /// <summary>
        /// Initializes a new instance of the SaveDealWindow class.
        /// </summary>
        public SaveDealWindow(EngineWrapper ts) : base()
        {
            InitializeComponent();

            dealRecord = new DealRecordWrapper();
            // The record is filled before it becomes the DataContext, so the bound fields show the
            // copied deal.
            ts.copyDeal(dealRecord);

            NewDealTab.DataContext = dealRecord;

            // After the computer's replay of a duplicate board the lists show the human's table,
            // which copyDeal copied.
            bool first = ts.InDuplicateReplay;
            int tricks = first ? ts.FirstTableNumberOfTricks : ts.NumberOfTricks;
            // The card accessor, the trick count and the call list all come from the same table,
            // so the trick list matches the auction.
            Func<int, int, wCard> cardAt = first ? (Func<int, int, wCard>)ts.getFirstTableCardToTrick : ts.getCardToTrick;
            ObservableCollection<int> cs = new ObservableCollection<int>(first ? ts.FirstTableCalls : ts.Calls);
            ObservableCollection<string> ss = new ObservableCollection<string>();
            // A blank first entry sits at index 0, so SelectedIndex 0 means no choice and index k
            // is the k-th call. For example, four calls give five items.
            ss.Add("");
            foreach (int v in cs)
                ss.Add(Calls.Instance.getName(v).ToUpper());

            int i;
            // A count above one means the auction has at least one call. With no calls, both
            // groups are collapsed. If there are calls but no tricks, the trick group's visibility
            // is not set here.
            if (ss.Count > 1)
            {
                NewDealTab.ComboBox_BidOne.ItemsSource = ss;
                NewDealTab.ComboBox_BidTwo.ItemsSource = ss;
                NewDealTab.ComboBox_BidThree.ItemsSource = ss;
                NewDealTab.GroupBox_Call_Footnotes.Visibility = Visibility.Visible;
                if (tricks > 0)
                {
                    // A fresh collection is used so the three call combos keep the call list.
                    // Index 0 is blank again, and entry i+1 is trick i.
                    ss = new ObservableCollection<string>();
                    ss.Add("");
                    for (i = 0; i < tricks; i++)
                    {
                        ss.Add( String.Format(trickstr, i+1,
                            CardDeck.Instance.getCardNameByTag(cardAt(i, 0).Tag),
                            CardDeck.Instance.getCardNameByTag(cardAt(i, 1).Tag),
                            CardDeck.Instance.getCardNameByTag(cardAt(i, 2).Tag),
                            CardDeck.Instance.getCardNameByTag(cardAt(i, 3).Tag))
                            );
                    }
                    NewDealTab.ComboBox_LastTrick.ItemsSource = ss;
                    NewDealTab.GroupBox_Last_Critical.Visibility = Visibility.Visible;
                }
            }
            else
            {
                NewDealTab.GroupBox_Call_Footnotes.Visibility = Visibility.Collapsed;
                NewDealTab.GroupBox_Last_Critical.Visibility = Visibility.Collapsed;
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click_Save(object sender, RoutedEventArgs e)
        {
            MessagePopper mp;
            try
            {

                // Each failed check shows a popup and returns before anything is saved, leaving
                // the window open.
                if (NewDealTab.TextBox_Name.Text.Length < 1)
                {
                    mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("Error"), BBStrings.GetString("DealNeedName"), null, null, BBStrings.GetString("OK"), null, new Point());
                    mp.ShowDialog();
                    return;
                }
                if (NewDealTab.TextBox_Description.Text.Length < 1)
                {
                    mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("Error"), BBStrings.GetString("DealNeedDesc"), null, null, BBStrings.GetString("OK"), null, new Point());
                    mp.ShowDialog();
                    return;
                }

                // The three combos map to footnote slots 0, 1 and 2. An unselected combo removes
                // any footnote in its slot.
                if (NewDealTab.ComboBox_BidOne.SelectedIndex > 0)
                {
                    // The combo index is passed as is, so it is the call's 1-based position in
                    // the listed auction.
                    dealRecord.AddFootNote(NewDealTab.TextBox_BidOne.Text, NewDealTab.ComboBox_BidOne.SelectedIndex, 0);
                }
                else
                    dealRecord.RemoveFootNote(0);
                if (NewDealTab.ComboBox_BidTwo.SelectedIndex > 0)
                {
                    dealRecord.AddFootNote(NewDealTab.TextBox_BidTwo.Text, NewDealTab.ComboBox_BidTwo.SelectedIndex, 1);
                }
                else
                    dealRecord.RemoveFootNote(1);
                if (NewDealTab.ComboBox_BidThree.SelectedIndex > 0)
                {
                    dealRecord.AddFootNote(NewDealTab.TextBox_BidThree.Text, NewDealTab.ComboBox_BidThree.SelectedIndex, 2);
                }
                else
                    dealRecord.RemoveFootNote(2);
                if( NewDealTab.ComboBox_LastTrick.SelectedIndex > 0 )
                {
                    // Because of the blank entry, the index is the 1-based trick number. Picking
                    // the third trick stores 3, and 0 means none.
                    dealRecord.LastCriticlTrick = NewDealTab.ComboBox_LastTrick.SelectedIndex;
                }
                else
                    dealRecord.LastCriticlTrick = 0;

                // The window closes only after the append succeeds. If it throws, Close is
                // skipped.
                dealRecord.appendToFile(FileHelper.getMyDeals());

                Close();
            }
            catch (Exception ex)
            {
                // The exception message is shown and the window stays open, so the user can change
                // the input and save again.
                mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("Error"), ex.Message, null, null, BBStrings.GetString("OK"), null, new Point());
                mp.ShowDialog();
            }
        }
    }
}
