using System.Windows.Controls;
using BridgeBaron.Classes.Common;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// The table: a hand, its tray and its dummy columns at each side, the current trick in the
    /// middle. Its four hand controllers exist from construction on, so the windows can wire them
    /// up before the players are seated.
    /// </summary>
    public partial class BridgeTable : UserControl
    {
        public HandController topHandController;
        public HandController rightHandController;
        public HandController bottomHandController;
        public HandController leftHandController;

        public BridgeTable()
        {
            InitializeComponent();
            topHandController = new HandController(this, 0);
            rightHandController = new HandController(this, 1);
            bottomHandController = new HandController(this, 2);
            leftHandController = new HandController(this, 3);
        }
    }
}
