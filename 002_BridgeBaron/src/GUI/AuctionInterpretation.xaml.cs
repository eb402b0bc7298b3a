using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using BridgeBaron.Types;
using BridgeBaron.Models;
using BridgeBaron.Controllers;
#if T30TRIAL
using BridgeBaron.Flowchart;
#endif

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for AuctionInterpretation.xaml
    /// </summary>
    public partial class AuctionInterpretation : UserControl
    {
        #region Constructor
        public AuctionInterpretation()
        {
            InitializeComponent();

            TopBox.Header = BBStrings.GetString("North");
            RightBox.Header = BBStrings.GetString("East");
            BottomBox.Header = BBStrings.GetString("South");
            LeftBox.Header = BBStrings.GetString("West");
        }
        #endregion
    }
}
