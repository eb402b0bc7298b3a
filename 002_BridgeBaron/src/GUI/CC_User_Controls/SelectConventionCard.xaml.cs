/*
 * Wraps a combo box of ConventionCard items and exposes the selected card's name as a dependency
 * property. Setting CurrentValue, directly or through a binding, selects the item with a matching
 * Name, falling back to the item named by the DefaultConventionCard setting, which is also the
 * property's default value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.Properties;

namespace BridgeBaron.GUI.CC_User_Controls
{
    /// <summary>
    /// Interaction logic for SelectConventionCard.xaml
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class SelectConventionCard
    {
        // ReSharper disable once InconsistentNaming
        public static DependencyProperty CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(string), typeof(SelectConventionCard), new FrameworkPropertyMetadata(Settings.Default.DefaultConventionCard, OnCurrentValueChanged));
        
        public SelectConventionCard()
        {
            InitializeComponent();
        }

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Browsable(true), System.ComponentModel.Description("Current Value")]
        public string CurrentValue
        {
            // Reads the combo box's selected value, not the stored property value, so it reports
            // what the list actually shows.
            get { return (string)ComboBox_ConventionCard.SelectedValue; }
            set
            {
                SetValue(CurrentValueProperty, value);
                // When the value changes, OnCurrentValueChanged also calls SelectCard, so the
                // match can run twice for one set.
                SelectCard(value);
            }
        }

        private static void OnCurrentValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SelectConventionCard)d).SelectCard((string)e.NewValue);
        }

        private void SelectCard(string value)
        {
            // Every item is cast to ConventionCard, which throws for any other item type; with
            // duplicate names the last match stays selected.
            foreach (object ccObject in ComboBox_ConventionCard.Items)
            {
                if (((ConventionCard)ccObject).Name == value)
                    ComboBox_ConventionCard.SelectedItem = ccObject;
            }
            // The fallback runs only when nothing is selected, so an unmatched name leaves any
            // earlier selection in place.
            if(ComboBox_ConventionCard.SelectedItem == null)
            {
                // selected not found, try the DefaultConventionCard
                foreach (object ccObject in ComboBox_ConventionCard.Items)
                {
                    if (((ConventionCard)ccObject).Name == Settings.Default.DefaultConventionCard)
                        ComboBox_ConventionCard.SelectedItem = ccObject;
                }
            }
        }
    }
}
