/*
 * Backs a user control that shows one bridge partnership's convention card and lets the user edit
 * it. The control binds to the shared settings singleton. Choosing a card in the selector,
 * changing the 1NT or 2NT range, or double-clicking a convention writes the change to the card.
 * The handler then calls updateFromEngine to reload the card and rebind both grids, and most edits
 * also save the card. PartnerShip decides which stored card and point count the control reads and
 * writes, and settings edits set ResetEngine so the engine picks up the change.
 */
#region -- Using Directives --
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;

using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.Helpers;
using BridgeBaron.Enum;
using BridgeBaron.ViewModels;
using BridgeBaronOnline;
#endregion

namespace BridgeBaron.GUI.CC_User_Controls
{
    /// <summary>
    /// Interaction logic for SimpleConventionCard.xaml
    /// </summary>
    public partial class SimpleConventionCard : UserControl
    {
        #region -- Constructors --
        public SimpleConventionCard()
        {
            InitializeComponent();
            this.DataContext = SettingsSingletonModel.Instance;
            SelectCC.ComboBox_ConventionCard.SelectionChanged += ConventionCard_SelectionChanged;
        }
        #endregion

        #region -- Private Methods --

        /// <summary>
        /// A first selection only records the card, while switching away from a card already shown
        /// also sets ResetEngine. The chosen name is stored as the North-South or East-West card to
        /// match PartnerShip, and any other PartnerShip value leaves both stored names unchanged.
        /// </summary>
        void ConventionCard_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			if (e.AddedItems.Count == 0) return;

            if (cc != null) SettingsSingletonModel.Instance.ResetEngine = true;
            cc = (ConventionCard)e.AddedItems[0];

            // An empty Mac list means the card has not been loaded yet.
            if (cc.ConventionsListMac.Count == 0) cc.reloadFromEngine();
            if (_partnership == (int)PartnershipTag.NorthSouth) SettingsSingletonModel.Instance.NSConventionCard = cc.Name;
            else if (_partnership == (int)PartnershipTag.EastWest) SettingsSingletonModel.Instance.EWConventionCard = cc.Name;
            updateFromEngine();
        }

        /// <summary>
        /// updatingEngine is set while updateFromEngine assigns SelectedIndex in code, so that
        /// assignment is ignored here and not written back to the card. The chosen item's Tag is
        /// the value and the combo box's Tag is the slot, and the card is reloaded before it is
        /// saved.
        /// </summary>
        private void NT_Changed_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingEngine) return;
            SettingsSingletonModel.Instance.ResetEngine = true;
            ComboBox cb = (ComboBox)sender;
            cc.loadValueForSlot((string)((ComboBoxItem)e.AddedItems[0]).Tag, (string)cb.Tag);
            updateFromEngine();
            cc.saveConventionCard();
        }

        /// <summary>
        /// ResetEngine is set only when the box already shows text, so the index set while the
        /// control loads is not treated as an edit.
        /// </summary>
        private void PointCount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PointCount.Text != null && PointCount.Text.Length > 0) SettingsSingletonModel.Instance.ResetEngine = true;
            if (_partnership == (int)PartnershipTag.NorthSouth) SettingsSingletonModel.Instance.NSPointCount = PointCount.SelectedIndex;
            else if (_partnership == (int)PartnershipTag.EastWest) SettingsSingletonModel.Instance.EWPointCount = PointCount.SelectedIndex;
        }

        /// <summary>
        /// Turning MacOnOff on moves the row from the available grid to the selected grid, because
        /// the two filters split the same list on that flag. Rows that are not MacSelectable cannot
        /// be added.
        /// </summary>
        private void availableDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((DataGridRow)sender).Item == null) return;  
            if (!((ConventionToPractice)((DataGridRow)sender).Item).MacSelectable) return;
            SettingsSingletonModel.Instance.ResetEngine = true;
            ((ConventionToPractice)((DataGridRow)sender).Item).MacOnOff = true;
            updateFromEngine();
            cc.saveConventionCard();
        }

        /// <summary>
        /// Required conventions cannot be removed. Removal sets saveCC on the card rather than
        /// ResetEngine.
        /// </summary>
        private void selectedDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((DataGridRow)sender).Item == null) return;
            if (((ConventionToPractice)((DataGridRow)sender).Item).MacRequired) return;
            cc.saveCC = true;
            ((ConventionToPractice)((DataGridRow)sender).Item).MacOnOff = false;
            updateFromEngine();
            cc.saveConventionCard();
        }
        #endregion

        #region -- Properties --

        /// <summary>
        /// Card currently shown. It stays null until the first selection, which lets
        /// ConventionCard_SelectionChanged tell a first load from a switch.
        /// </summary>
        private ConventionCard cc;
        /// <summary>
        /// True while updateFromEngine writes combo box indexes, which lets
        /// NT_Changed_SelectionChanged skip those writes.
        /// </summary>
        bool updatingEngine = false;
        /// <summary>
        /// Holds a PartnershipTag value. The default of -1 matches neither partnership, so the
        /// control falls back to the default card.
        /// </summary>
        private int _partnership = -1;

        [Category("Appearance")]
        [Browsable(true)]
        [Description("PartnerShip")]
        public int PartnerShip
        {
            get { return _partnership; }
            // North-South and East-West each restore their own stored card and point count. Any
            // other value shows the default card with the North-South point count.
            set
            {
                _partnership = value;
                if (value == (int)PartnershipTag.NorthSouth)
                {
                    SelectCC.CurrentValue = SettingsSingletonModel.Instance.NSConventionCard;
                    PointCount.SelectedIndex = SettingsSingletonModel.Instance.NSPointCount;
                }
                else if (value == (int)PartnershipTag.EastWest)
                {
                    SelectCC.CurrentValue = SettingsSingletonModel.Instance.EWConventionCard;
                    PointCount.SelectedIndex = SettingsSingletonModel.Instance.EWPointCount;
                }
                else
                {
                    SelectCC.CurrentValue = Properties.Settings.Default.DefaultConventionCard;
                    PointCount.SelectedIndex = SettingsSingletonModel.Instance.NSPointCount;
                }

                updateFromEngine();
            }
        }

        /// <summary>
        /// Both CollectionViewSources share the card's ConventionsListMac, and ConventionONFilter
        /// and ConventionOFFFilter split it into selected and available rows. The method returns
        /// early if no card is selected or a grid has no view.
        /// </summary>
        private void updateFromEngine()
        {
            updatingEngine = true;
            if (SelectCC.ComboBox_ConventionCard.SelectedItem == null) return;
            cc = (ConventionCard)SelectCC.ComboBox_ConventionCard.SelectedItem;
            cc.loadCardFromEngine();

            ((CollectionViewSource)FindResource("cclist")).Source = cc.ConventionsListMac;
            ((CollectionViewSource)FindResource("selectedcclist")).Source = cc.ConventionsListMac;

            // The next two pieces of code will sure up the fact that the view of the displayed card
            // might not be refreshed when a new column is sorted on the new card 
            // due to the fact that no changes accured that would have forced such an refresh.
            // Old cards do not update while new cards do
            // The data grid is sortable by clicking on the headers.
            ICollectionView DataGridView = System.Windows.Data.CollectionViewSource.GetDefaultView(ConvetionList.ItemsSource);
            if (DataGridView == null) return;
            // Required conventions sort first, then all rows sort by name.
            DataGridView.SortDescriptions.Add(new SortDescription("MacRequired", ListSortDirection.Descending));
            DataGridView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            DataGridView = System.Windows.Data.CollectionViewSource.GetDefaultView(AvaibleConvetionList.ItemsSource);
            if (DataGridView == null) return;
            DataGridView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            // End of section

            if (cc.engineCC.isSlotApplicable((string)_1NT_Range.Tag) == true)
            {
                int val = cc.engineCC.intValueForSlot((string)_1NT_Range.Tag);
                // The 1NT box interleaves two runs of engine values, one at even indexes counted
                // from ONE_NT_10_12 and one at odd indexes counted from ONE_NT_10_13. A value two
                // steps past ONE_NT_10_12 gives index 4, and a value one step past ONE_NT_10_13
                // gives index 3.
                if (val <= cc.engineCC.IndexOfValue("ONE_NT_16_18")) _1NT_Range.SelectedIndex = ((val - cc.engineCC.IndexOfValue("ONE_NT_10_12")) * 2);
                else
                {
                    _1NT_Range.SelectedIndex = ((val - cc.engineCC.IndexOfValue("ONE_NT_10_13")) * 2 ) + 1;
                }
            }
            else
                _1NT_Range.SelectedIndex = 0;

            // The 2NT index is the value's offset from TWO_NT_19_20, and a slot that does not
            // apply shows index 0.
            if (cc.engineCC.isSlotApplicable((string)_2NT_Range.Tag) == true) 
                _2NT_Range.SelectedIndex = cc.engineCC.intValueForSlot((string)_2NT_Range.Tag) - cc.engineCC.IndexOfValue("TWO_NT_19_20");
            else
                _2NT_Range.SelectedIndex = 0;

            // A slot the engine locks cannot be edited.
            _1NT_Range.IsEnabled = !cc.engineCC.isSlotLocked((string)_1NT_Range.Tag);
            _2NT_Range.IsEnabled = !cc.engineCC.isSlotLocked((string)_2NT_Range.Tag);

            updatingEngine = false;
            ConvetionList.SelectedItem = null;
            AvaibleConvetionList.SelectedItem = null;
        }

        /// <summary>
        /// Only ConventionToPractice items are judged, and any other item keeps the default
        /// Accepted value.
        /// </summary>
        private void ConventionOFFFilter(object sender, FilterEventArgs e)
        {
            ConventionToPractice temp = e.Item as ConventionToPractice;
            if (temp != null)
            {
                e.Accepted = !temp.MacOnOff;
            }
        }

        private void ConventionONFilter(object sender, FilterEventArgs e)
        {
            ConventionToPractice temp = e.Item as ConventionToPractice;
            if (temp != null)
            {
                e.Accepted = temp.MacOnOff;
            }
        }

        /// <summary>
        /// The wizard gets the shared plist file and the selected card, which may be null. If the
        /// dialog returns true, the new card is selected, which runs
        /// ConventionCard_SelectionChanged.
        /// </summary>
        private void Button_Wizard_Click(object sender, RoutedEventArgs e)
        {
            Window owner = Window.GetWindow(this);
            string xmlFilename = Path.Combine(FileHelper.SharedDataFilesPath, "customConventionCard25.plist");
			ConventionCard selectedCard = SelectCC.ComboBox_ConventionCard.SelectedItem as ConventionCard;

            ConventionCardViewModel cardViewModel = new ConventionCardViewModel(xmlFilename, selectedCard);
            ConventionCardWizardViewModel.Instance.SelectedCard = cardViewModel;
			ConventionCardEditWindow conventionCardEditWindow = new ConventionCardEditWindow { Owner = owner };

			if (conventionCardEditWindow.ShowDialog() == true)
			{
				SelectCC.ComboBox_ConventionCard.SelectedItem = cardViewModel.CurrentCard;
			}
        }

        /// <summary>
        /// The card is deleted and the list reloaded, then the same name is selected again. If no
        /// card of that name remains, any partnership still using the name falls back to the
        /// default card, and the default card is selected.
        /// </summary>
        private void Button_Reset_Click(object sender, RoutedEventArgs e)
        {
            if (SelectCC.ComboBox_ConventionCard.SelectedItem == null) return;
            string tempname = ((ConventionCard)SelectCC.ComboBox_ConventionCard.SelectedItem).Name;
            ((ConventionCard)SelectCC.ComboBox_ConventionCard.SelectedItem).deleteConventionCard();

            SettingsSingletonModel.Instance.loadAvailableConventionCards();
            SelectCC.CurrentValue = tempname;

            if (SelectCC.ComboBox_ConventionCard.SelectedItem == null)
            {
                if (SettingsSingletonModel.Instance.NSConventionCard == tempname) SettingsSingletonModel.Instance.NSConventionCard = Properties.Settings.Default.DefaultConventionCard;
                if (SettingsSingletonModel.Instance.EWConventionCard == tempname) SettingsSingletonModel.Instance.EWConventionCard = Properties.Settings.Default.DefaultConventionCard;
                SelectCC.CurrentValue = Properties.Settings.Default.DefaultConventionCard;
            }
        }

        
        /// <summary>
        /// The popup appears only when the image's BindingGroup has items, and it shows the info of
        /// the ConventionToPractice the image is bound to.
        /// </summary>
        private void Image_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            var Image = sender as Image;
            if (Image.BindingGroup.Items.Count > 0)
            {
                MessagePopper messageWindow = new MessagePopper(ecMessageTags.NO_TAG, "", ((ConventionToPractice)Image.DataContext).GetInfo(),
                                                                "Close", null, null, null, new Point());
                messageWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Same as Image_MouseDown_1, for the other grid's info image.
        /// </summary>
        private void Image_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            var Image = sender as Image;
            if (Image.BindingGroup.Items.Count > 0)
            {
                MessagePopper messageWindow = new MessagePopper(ecMessageTags.NO_TAG, "", ((ConventionToPractice)Image.DataContext).GetInfo(), "Close", null, null, null, new Point());
                messageWindow.ShowDialog();
            }
        }
        #endregion
    }

}
