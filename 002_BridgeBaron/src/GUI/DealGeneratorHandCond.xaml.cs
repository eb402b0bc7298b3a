/*
 * Guards a group of paired minimum and maximum text boxes, six of each, held in two index-aligned
 * collections. Each box's Tag is read as its partner box, so every check parses the candidate text
 * and compares it with the partner's current number. A minimum must be 0 or more and no larger
 * than its maximum; a maximum must not exceed a fixed cap (13 or 37, depending on which paste
 * handler it uses) nor fall below its minimum. Typed input is checked only for minimum boxes,
 * pastes for both kinds, and rejected input beeps and is blocked.
 */
#pragma warning disable CA1823
#pragma warning disable CA1810

namespace BridgeBaron.GUI
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for DealGeneratorHandCond.xaml
    /// </summary>
    public partial class DealGeneratorHandCond : UserControl
    {
        /// <summary>
        /// Reads and writes the group box header directly; the getter casts to string, so header
        /// content that is not a string throws. The attributes list it in the designer's property
        /// grid under Appearance.
        /// </summary>
        [System.ComponentModel.Description("Group Header")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public string Header
        {
            get
            {
                return (string)PlayerGroupBox.Header;
            }

            set
            {
                PlayerGroupBox.Header = value;
            }
        }

        /// <summary>
        /// Sets the font size on the whole group box, which child controls inherit unless they set
        /// their own.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Group Header Font Size")]
        [System.ComponentModel.Category("Text")]
        public double HeaderFontSize
        {
            get
            {
                return PlayerGroupBox.FontSize;
            }

            set
            {
                PlayerGroupBox.FontSize = value;
            }
        }

        /// <summary>
        /// Filled in the order clubs, diamonds, hearts, spades, TP, HCP; index i here pairs with
        /// index i in Conditions_Max, so both bounds of one condition share an index.
        /// </summary>
        public Collection<System.Windows.Controls.TextBox> Conditions_Min = new Collection<System.Windows.Controls.TextBox>();
        public Collection<System.Windows.Controls.TextBox> Conditions_Max = new Collection<System.Windows.Controls.TextBox>();

        /// <summary>
        /// InitializeComponent must run first because it creates the named boxes; adding them
        /// before that would add nulls.
        /// </summary>
        public DealGeneratorHandCond()
        {
            InitializeComponent();
            Conditions_Min.Add(textClubMinLength);
            Conditions_Min.Add(textDiamMinLength);
            Conditions_Min.Add(textHeartMinLength);
            Conditions_Min.Add(textSpadesMinLength);
            Conditions_Min.Add(textTPMinPoints);
            Conditions_Min.Add(textHCPMinPoints);
            Conditions_Max.Add(textClubMaxLength);
            Conditions_Max.Add(textDiamMaxLength);
            Conditions_Max.Add(textHeartMaxLength);
            Conditions_Max.Add(textSpadesMaxLength);
            Conditions_Max.Add(textTPMaxPoints);
            Conditions_Max.Add(textHCPMaxPoints);
        }

        /// <summary>
        /// Does nothing, so typed characters in these boxes skip the range check that pastes get.
        /// </summary>
        private void textMaxLength_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // PreviewTextInput stub
        }

        /// <summary>
        /// Lets a paste through only when the resulting number is at most 13 and at least the
        /// partner minimum; anything else, including clipboard data that is not text, beeps and
        /// cancels the paste.
        /// </summary>
        private void textMaxLength_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                // The candidate is the current text with every occurrence of the selection removed
                // and the paste appended at the end; with no selection the default single space
                // means only spaces are stripped. Example: text "12" with "2" selected and "3"
                // pasted gives "1" + "3" = "13".
                string oldtext = " ";
                if (((TextBox)(sender)).SelectedText != null && ((TextBox)(sender)).SelectedText.Length != 0)
                {
                    oldtext = ((TextBox)(sender)).SelectedText;
                }

                string text = (string)e.DataObject.GetData(typeof(string));

                if (IsValidMax(((TextBox)(sender)).Text.Replace(oldtext, string.Empty) + text, ((TextBox)((TextBox)(sender)).Tag), 13))
                {
                return;
                }
            }

           System.Console.Beep();
           e.CancelCommand();
        }

        /// <summary>
        /// Does nothing, like the length stub, so typed text is not checked here.
        /// </summary>
        private void textMaxPoint_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // PreviewTextInput stub
        }

        /// <summary>
        /// Same check as the length paste handler, but with a cap of 37.
        /// </summary>
        private void textMaxPoint_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string oldtext = " ";
                if (((TextBox)(sender)).SelectedText != null && ((TextBox)(sender)).SelectedText.Length != 0)
                {
                    oldtext = ((TextBox)(sender)).SelectedText;
                }

                string text = (string)e.DataObject.GetData(typeof(string));

                if (IsValidMax(((TextBox)(sender)).Text.Replace(oldtext, string.Empty) + text, ((TextBox)((TextBox)(sender)).Tag), 37))
                {
                    return;
                }
            }

            System.Console.Beep();
            e.CancelCommand();
        }

        /// <summary>
        /// Convert.ToInt32 throws on empty, non-numeric or out-of-range text, and a missing Tag
        /// gives a null reference; every such exception is caught and counts as invalid. Example:
        /// minimum "4", candidate "10", cap 13 passes; "15" fails the cap; an empty minimum box
        /// makes every candidate fail.
        /// </summary>
        private bool IsValidMax(string text, TextBox MinBox, int maxvalue)
        {
            try
            {
                if (System.Convert.ToInt32(text) <= maxvalue && System.Convert.ToInt32(text) >= System.Convert.ToInt32(MinBox.Text))
                {
                    return true;
                }
            }
            catch (System.Exception)
            {
                // Uninteresting
            }

            return false;
        }

        /// <summary>
        /// Runs before each typed character is inserted; setting Handled keeps that character out
        /// of the box.
        /// </summary>
        private void textMin_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string oldtext = " ";
            if (((TextBox)(sender)).SelectedText != null && ((TextBox)(sender)).SelectedText.Length != 0)
            {
                oldtext = ((TextBox)(sender)).SelectedText;
            }

            // Example: with the partner maximum at "5", typing "6" into an empty minimum box
            // checks "6", which exceeds 5 and is blocked.
            if (!IsValidMin(((TextBox)(sender)).Text.Replace(oldtext, string.Empty) + e.Text, ((TextBox)((TextBox)(sender)).Tag)))
            {
                System.Console.Beep();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Paste counterpart of the typed-input check, building the candidate the same way.
        /// </summary>
        private void textMin_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string oldtext = " ";
                if (((TextBox)(sender)).SelectedText != null && ((TextBox)(sender)).SelectedText.Length != 0)
                {
                    oldtext = ((TextBox)(sender)).SelectedText;
                }

                string text = (string)e.DataObject.GetData(typeof(string));

                if (IsValidMin(((TextBox)(sender)).Text.Replace(oldtext, string.Empty) + text, ((TextBox)((TextBox)(sender)).Tag)))
                {
                    return;
                }
            }

            System.Console.Beep();
            e.CancelCommand();
        }

        /// <summary>
        /// If the partner maximum box is empty or not a number, parsing throws and the input is
        /// rejected, so a maximum must hold a number before a minimum can be entered.
        /// </summary>
        private bool IsValidMin(string text, TextBox MaxBox)
        {
            try
            {
                if (System.Convert.ToInt32(text) >= 0 && System.Convert.ToInt32(text) <= System.Convert.ToInt32(MaxBox.Text))
                {
                    return true;
                }
            }
            catch (System.Exception)
            {
                // Uninteresting
            }

            return false;
        }
    }
}
