/*
 * A WPF row control for par contracts that fills its headings from localized strings when built
 * and exposes the partnership label's text as a designer-visible property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.Types;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for ParContractRow.xaml
    /// </summary>
    public partial class ParContractRow : UserControl
    {
        public ParContractRow()
        {
            // This must run before the label assignments, because it creates the named labels from
            // the XAML.
            InitializeComponent();

            // Localize XAML labels
            this.lContract.Content = BBStrings.GetString("Contract");
            this.lTricks.Content = BBStrings.GetString("Tricks");
            this.lScore.Content = BBStrings.GetString("Score");
            this.HighestMakingLabel.Content = BBStrings.GetString("HighestMaking");
            this.BestScoringLabel.Content = BBStrings.GetString("BestScoring");
        }

        /// <summary>
        /// These attributes list the property under Appearance in the designer's property grid.
        /// </summary>
        [Description("Partnership")]
        [Browsable(true)]
        [Category("Appearance")]
        public string Partnership
        {
            get { return (string)this.PartnerShipLabel.Content; }
            set { this.PartnerShipLabel.Content = value; }
        }

    }
}
