using System.Collections.Generic;

namespace BridgeBaron.Models
{
    /// <summary>
    /// A Class that Handles Trick Display and the list of hands plaied he explanation wih the trick winners
    /// </summary>
    public class BBMLTrickTray
    {
        public List<object> TrickHistory;
        public string TrickWinners;
        public bool ShowLabels;
        public bool ShowVisualCounter;
        public bool Visible;
        public int NSTrickWinners;
        public int EWTrickWinners;

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeBaron.Models.BBMLTrickTray"/> class.
        /// Declaration of all Attributes With Init
        /// </summary>
        public BBMLTrickTray()
        {
            TrickWinners = null;
            ShowLabels = true;
            ShowVisualCounter = true;
            Visible = true;
            TrickHistory = null;
            NSTrickWinners = 0;
            EWTrickWinners = 0;
        }

        /// <summary>
        /// Copies the Instance of the Model.
        /// </summary>
        /// <returns>The copy Instance of the model.</returns>
        public BBMLTrickTray Copy()
        {
            BBMLTrickTray copyTray = new BBMLTrickTray();
            // The copy gets a new list that holds the same element references. Adding or removing
            // items in one tray leaves the other alone, but changes made to a shared element show
            // in both. A null history stays null.
            if (TrickHistory != null)
                copyTray.TrickHistory = new List<object>(TrickHistory);
            // Strings are immutable, so sharing the reference is enough. A null value stays null,
            // as the constructor already set it.
            if (TrickWinners != null)
                copyTray.TrickWinners = TrickWinners;
            else
                copyTray.TrickWinners = null;
            copyTray.ShowLabels = this.ShowLabels;
            copyTray.Visible = this.Visible;
            copyTray.ShowVisualCounter = this.ShowVisualCounter;
            copyTray.EWTrickWinners = this.EWTrickWinners;
            copyTray.NSTrickWinners = this.NSTrickWinners;
            return copyTray;
        }
    }
}
