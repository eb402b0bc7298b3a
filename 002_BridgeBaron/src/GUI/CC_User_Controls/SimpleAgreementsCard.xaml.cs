/*
 * A WPF control that lets the user choose a signaling agreement card and set two three-way options
 * that the SignalingVersionViewModel in the DataContext keeps as flag values. Choosing a card
 * reads those flags into the two combo boxes, which write any change back through SetAK/SetAKx and
 * FinishCommandExecute. PartnerShip decides which settings name (North-South, East-West or
 * neither) the chosen card is read from and saved to. Any change after the first selection sets
 * SettingsSingletonModel.Instance.ResetEngine. The editor dialog and the reset button both rebuild
 * the view model's card list, which the selection box shows.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.GUI.CC_User_Controls;
using BridgeBaron.ViewModels;
using BBOCardEditor;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.Models;
using BridgeBaron.GUI.Windows;
using BridgeBaron.Models.Utilities;
using BridgeBaron.Properties;

namespace BridgeBaron.GUI.CC_User_Controls
{
    public partial class SimpleAgreementsCard : UserControl
    {
        public SimpleAgreementsCard()
        {
            this.InitializeComponent();

            // Keeps the OnSaved subscription attached to whichever view model is the current
            // DataContext.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(SimpleAgreementsCard_DataContextChanged);
        }

       

        /// <summary>
        /// Unsubscribing the old model matters: without it, a replaced model that saves later would
        /// still change this control's selection.
        /// </summary>
        void SimpleAgreementsCard_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is SignalingVersionViewModel)
                (e.OldValue as SignalingVersionViewModel).OnSaved -= Model_OnSaved;
            if (e.NewValue is SignalingVersionViewModel)
                (e.NewValue as SignalingVersionViewModel).OnSaved += Model_OnSaved;
        }

        /// <summary>
        /// Selecting the saved card raises SelectSA_SelectionChanged, which refreshes both combo
        /// boxes and the partnership setting.
        /// </summary>
        void Model_OnSaved(SignalingCard obj)
        {
            SelectSA.SelectedItem = obj; //select me
        }

       
        Boolean updatingEngine = false;
        /// <summary>
        /// The card selected last; it stays null until the first selection, so that selection does
        /// not request an engine reset.
        /// </summary>
        SignalingCard sa;

        //if there is a DataContext for what we are doing we want a PartnerShip Element
        int _partnership = -1;
        [Browsable(true), Description("PartnerShip"), Category("Appearance")]
        public int PartnerShip
        {
            get { return _partnership; }
            set
            {
                // Stored before selecting, because the SelectionChanged handler reads _partnership
                // to pick which setting gets the name.
                _partnership = value;
                if (value == 0) //North South
                {
                    foreach (SignalingCard s in SelectSA.Items)
                    {
                        if (s.Name == SettingsSingletonModel.Instance.NSSignalingAgreement)
                        {
                            SelectSA.SelectedItem = s; break;
                        }
                    }
                }
                else
                    if (value == 1) //East West
                    {
                        foreach (SignalingCard s in SelectSA.Items)
                        {
                            if (s.Name == SettingsSingletonModel.Instance.EWSignalingAgreement)
                            {
                                SelectSA.SelectedItem = s; break;
                            }
                        }
                    }
                    else
                        foreach (SignalingCard s in SelectSA.Items)
                        {
                            if (s.Name == Settings.Default.DefaultSignalingAgreement) SelectSA.SelectedItem = s;

                        }
            }
        }

        private void SelectSA_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //test for nulls
            if (e.AddedItems.Count == 0) return;


            SignalingVersionViewModel model = this.DataContext as SignalingVersionViewModel;
            if (model != null)
            {
                // Flags map to indexes in this order: 0x1000 gives 1, then 0x800 gives 2, then -1
                // gives 0. For -1 all three tests pass and it ends at 0. A value with both bits
                // set ends at 2. A value with neither bit leaves the index as it was. Setting
                // SelectedIndex raises the combo handlers below.
                int i = model.GetAKx();
                int j = model.GetAK();
                if ((i & 0x1000) != 0) { AKxComboBox.SelectedIndex = 1; }
                if ((i & 0x800) != 0) { AKxComboBox.SelectedIndex = 2; }
                if (i == -1) AKxComboBox.SelectedIndex = 0;
                if ((j & 0x1000) != 0) { AKComboBox.SelectedIndex = 1; }
                if ((j & 0x800) != 0) { AKComboBox.SelectedIndex = 2; }
                if (j == -1) AKComboBox.SelectedIndex = 0;

            }

            // Skipped on the first selection, while sa is still null.
            if (this.sa != null) SettingsSingletonModel.Instance.ResetEngine = true;
            sa = ((SignalingCard)e.AddedItems[0]);
            // Any partnership other than 0 or 1 saves no name.
            if (this._partnership == 0) SettingsSingletonModel.Instance.NSSignalingAgreement = sa.Name;
            else
                if (this._partnership == 1) SettingsSingletonModel.Instance.EWSignalingAgreement = sa.Name;


        }

        private void Button_Wizard_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits a new view model built from the current template, so the bound
            // model is changed only if the dialog returns true.
            var window = new SignalsEditWindow();
            var oldmodel = this.DataContext as SignalingVersionViewModel;
            var model = new SignalingVersionViewModel(oldmodel.SelectedTemplate);
            window.DataContext = model;
            bool? result = window.ShowDialog();
            if (result.HasValue && result.Value == true)
            {
                oldmodel.AvailableTemplates.Clear();
                foreach (var o in window.Model.AvailableTemplates)
                {
                    oldmodel.AvailableTemplates.Add(o);

                    // Runs once per copied card, so the selection is replaced only when the
                    // dialog's list has at least one card.
                    oldmodel.SelectedTemplate = window.NewCard;
                }
            }
            return;
        }

        private void AKComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The catch discards any exception from reading Text, so the flag update below
                // still runs.
                if ((sender as ComboBox).Text != null && (sender as ComboBox).Text.Length > 0) SettingsSingletonModel.Instance.ResetEngine = true;
            }
            catch (Exception)
            {
            }

            SignalingVersionViewModel model = this.DataContext as SignalingVersionViewModel;
            if (e.AddedItems.Count >0 && model != null)
            {
                Int32 oldVal = model.GetAK();
                Int32 val = oldVal;

                int i = (sender as ComboBox).SelectedIndex;
                // Index 0 stores -1, index 1 stores 0x1000 and index 2 stores 0x800.
                // FinishCommandExecute runs only if this changes the stored value. For example, if
                // GetAK already returns 0x1000, choosing index 1 writes the same value and
                // finishes nothing.
                if (i == 0) { val = -1; model.SetAK(val); }
                if (i == 1) { val = 0x1000; model.SetAK(val); } //e.g. spade or heart
                if (i == 2) { val = 0x800; model.SetAK(val); } // e.g. club or diamond
                if (oldVal != val) model.FinishCommandExecute();
            }
         }

        /// <summary>
        /// Mirrors AKComboBox_SelectionChanged, but reads and writes the AKx value.
        /// </summary>
        private void AKxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if ((sender as ComboBox).Text != null && (sender as ComboBox).Text.Length > 0) SettingsSingletonModel.Instance.ResetEngine = true;
            }
            catch (Exception)
            {
            }

            SignalingVersionViewModel model = this.DataContext as SignalingVersionViewModel;
            if (e.AddedItems.Count > 0 && model != null)
          {
              Int32 oldVal = model.GetAKx();
              Int32 val = oldVal;

              int i = (sender as ComboBox).SelectedIndex;
              if (i == 0) { val = -1; model.SetAKx(val); }
              if (i == 1) { val = 0x1000; model.SetAKx(val); }
              if (i == 2) { val = 0x800; model.SetAKx(val); }
              if (oldVal != val) model.FinishCommandExecute();
          }
       }

        public void Button_Reset_Click(object sender, RoutedEventArgs e)

        {
            if (SelectSA.SelectedItem == null) return;

            // The name is kept before the card is deleted, so the same card can be found again in
            // the reloaded list.
            string oldName = ((SignalingCard)SelectSA.SelectedItem).Name;
            ((SignalingCard)SelectSA.SelectedItem).deleteSignalsCard();
            SettingsSingletonModel.Instance.loadAvailableSignalingCards();
            // The box lists the view model's own cards, so they are replaced by the reloaded ones:
            // the card selected below is then a new object, and its values are read again.
            SignalingVersionViewModel model = this.DataContext as SignalingVersionViewModel;
            model.AvailableTemplates.Clear();
            foreach (SignalingCard card in SettingsSingletonModel.Instance.AvailableSignalingCards)
                model.AvailableTemplates.Add(card);

            // Selects the reloaded card by its old name. If no card has that name, SelectedItem
            // stays null and the fallback below runs.
            SelectSA.SelectedValue = oldName;
            if (SelectSA.SelectedItem == null)
            {
                // Any partnership setting that named the vanished card falls back to the default
                // agreement name.
                if (SettingsSingletonModel.Instance.NSSignalingAgreement == oldName)
                    SettingsSingletonModel.Instance.NSSignalingAgreement = BridgeBaron.Properties.Settings.Default.DefaultSignalingAgreement;
                if (SettingsSingletonModel.Instance.EWSignalingAgreement == oldName)
                    SettingsSingletonModel.Instance.EWSignalingAgreement = BridgeBaron.Properties.Settings.Default.DefaultSignalingAgreement;
                foreach (SignalingCard s in SelectSA.Items)
                {
                    // With no break, the last item with the default name wins.
                    if (s.Name == BridgeBaron.Properties.Settings.Default.DefaultSignalingAgreement) SelectSA.SelectedItem = s;
                }
            }
        }
    }
}
