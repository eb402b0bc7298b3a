/*
 * Shows a bridge deal's par analysis: an overall par contract row, one row per partnership with
 * its highest-making and best-scoring contracts, and a grid of tricks each seat can take in each
 * strain. The constructor fills the static labels with localized text, and updateData then either
 * blanks every cell or fills them all from an engine ParContract result. Contract cells are rich
 * text built from the call's short HTML title, while scores and trick counts are plain label
 * content. A print handler prints the whole control, and a button cancels a pending par request
 * and hides the CalcPar element.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using BridgeBaron.Models;
using BridgeBaron.Types;
using BridgeBaronEngine;
using MarkupConverter;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for ParContractView.xaml
    /// </summary>
    public partial class ParContractView
    {
        /// <summary>
        /// Labels and captions are set here once; updateData later changes only the data cells, the
        /// NS and EW best-scoring label colours and CalcPar's visibility.
        /// </summary>
        public ParContractView()
        {
            // Must run before the assignments below, because the named elements they use are
            // created by this call.
            InitializeComponent();

            EWParContract.Partnership = BBStrings.GetString("EW");
            NSParContract.Partnership = BBStrings.GetString("NS");
            lEast.Content = BBStrings.GetString("East");
            lNorth.Content = BBStrings.GetString("North");
            lSouth.Content = BBStrings.GetString("South");
            lWest.Content = BBStrings.GetString("West");
            lTricks.Content = BBStrings.GetString("pca_tricks");
            lNT.Content = BBStrings.GetString("NT");
            CalcParLabel.Content = BBStrings.GetString("CalcPar");
            // The overall par row reuses the partnership row control but shows only its
            // highest-making cells, so its best-scoring caption, partnership and cells start
            // blank.
            ParContract.HighestMakingLabel.Content = BBStrings.GetString("ParContract");
            ParContract.BestScoringLabel.Content = "";
            ParContract.Partnership = "";
            ParContract.BStricks.Content = "";
            ParContract.BSscore.Content = "";
        }
        /// <summary>
        /// Fills every cell from the engine result, or clears them all when there is no usable
        /// result.
        /// </summary>
        public void updateData(BridgeBaronEngine.ParContract t2ParContract)
        {
            // Clears any highlight left by an earlier call, because the branch further down only
            // ever sets a highlight and never removes one.
            NSParContract.BestScoringLabel.Background = null;
            NSParContract.BestScoringLabel.Foreground = CardDeck.blackBrush;
            EWParContract.BestScoringLabel.Background = null;
            EWParContract.BestScoringLabel.Foreground = CardDeck.blackBrush;
            // A null result and an INVALID_BID par contract are handled alike: CalcPar is shown
            // and every data cell is emptied.
            if (t2ParContract == null || t2ParContract.parContract == Call.INVALID_BID)
            {
                CalcPar.Visibility = System.Windows.Visibility.Visible;
                ParContract.Partnership = "";
                // Rich-text cells are cleared by loading an empty FlowDocument rather than by
                // setting Content.
                ParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                ParContract.HMtricks.Content = "";
                ParContract.HMscore.Content = "";
                NSParContract.HMscore.Content = "";
                NSParContract.HMtricks.Content = "";
                NSParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                NSParContract.BSscore.Content = "";
                NSParContract.BStricks.Content = "";
                NSParContract.BScontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                EWParContract.HMscore.Content = "";
                EWParContract.HMtricks.Content = "";
                EWParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                EWParContract.BSscore.Content = "";
                EWParContract.BStricks.Content = "";
                EWParContract.BScontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                NorthClubs.Content = "";
                NorthDiams.Content = "";
                NorthHearts.Content = "";
                NorthSpades.Content = "";
                NorthNT.Content = "";
                SouthClubs.Content = "";
                SouthDiams.Content = "";
                SouthHearts.Content = "";
                SouthSpades.Content = "";
                SouthNT.Content = "";
                EastClubs.Content = "";
                EastDiams.Content = "";
                EastHearts.Content = "";
                EastSpades.Content = "";
                EastNT.Content = "";
                WestClubs.Content = "";
                WestDiams.Content = "";
                WestHearts.Content = "";
                WestSpades.Content = "";
                WestNT.Content = "";
            } else {
                CalcPar.Visibility = System.Windows.Visibility.Collapsed;

                // Declarer codes 0 and 2 belong to North-South and 1 and 3 to East-West, the same
                // seat order as the rows of TricksAvailable below (0 North, 1 East, 2 South, 3
                // West).
                if (t2ParContract.parContractDeclarer==0 || t2ParContract.parContractDeclarer==2)
                    ParContract.Partnership = BBStrings.GetString("NS");
                else
                    ParContract.Partnership = BBStrings.GetString("EW");
                
                // Reused for each contract below; it is assigned only in the branches that look a
                // call up.
                Call t2Call;
                // A par contract of 0 means the deal is passed out, so the row shows zero score,
                // zero tricks and the text Passed Out instead of looking up a call.
                if (t2ParContract.parContract == 0) {
                    ParContract.HMscore.Content = "0";
                    ParContract.HMtricks.Content = "0";
                    ParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString("Passed Out", System.Windows.TextAlignment.Center);
                } else {
                    t2Call = Calls.Instance.getCall(t2ParContract.parContract);
                    ParContract.HMscore.Content = t2ParContract.parContractScore.ToString();
                    // The trick count is read with the declarer as the row and the call's Strain
                    // as the column, so it is the double-dummy tricks for that declarer in that
                    // strain.
                    ParContract.HMtricks.Content = t2ParContract.TricksAvailable[t2ParContract.parContractDeclarer][t2Call.Strain].ToString();
                    // Only the overall par contract can show a double: a doubling value of 1
                    // appends " X" to its title, and the partnership rows never show one.
                    if (t2ParContract.parContractDoubling == 1)
                        ParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString(t2Call.getShortHTMLTitle() + " X", System.Windows.TextAlignment.Center);
                    else
                        ParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString(t2Call.getShortHTMLTitle(), System.Windows.TextAlignment.Center);
                }
                // The partnership whose best-scoring contract equals the par contract gets a green
                // caption. Because of the else-if, when both sides' best contracts match the par
                // value (for example all three are 0 on a passed-out deal), only North-South is
                // highlighted.
                if (t2ParContract.parContract == t2ParContract.NorthSouthBestScoringContract) {
                    NSParContract.BestScoringLabel.Background = CardDeck.greenBrush;
                    NSParContract.BestScoringLabel.Foreground = CardDeck.whiteBrush;
                } else if (t2ParContract.parContract == t2ParContract.EastWestBestScoringContract) {
                    EWParContract.BestScoringLabel.Background = CardDeck.greenBrush;
                    EWParContract.BestScoringLabel.Foreground = CardDeck.whiteBrush;
                }

                // A highest-making value of 0 leaves the North-South cells blank, unlike a
                // best-scoring value of 0, which is shown as Passed Out with zeros.
                if (t2ParContract.NorthSouthHighestMakingContract == 0) {
                    NSParContract.HMscore.Content = "";
                    NSParContract.HMtricks.Content = "";
                    NSParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                } else {
                    t2Call = Calls.Instance.getCall(t2ParContract.NorthSouthHighestMakingContract);
                    NSParContract.HMscore.Content = t2ParContract.NorthSouthHighestMakingContractScore.ToString();
                    // Tricks come from the row of this contract's own declarer, which need not be
                    // the par declarer.
                    NSParContract.HMtricks.Content = t2ParContract.TricksAvailable[t2ParContract.NorthSouthHighestMakingContractDeclarer][t2Call.Strain].ToString();
                    NSParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString(t2Call.getShortHTMLTitle(), System.Windows.TextAlignment.Center);
                }

                // A best-scoring value of 0 means passing out is best for North-South, so it is
                // shown as a result rather than left blank.
                if (t2ParContract.NorthSouthBestScoringContract == 0) {
                    NSParContract.BSscore.Content = "0";
                    NSParContract.BStricks.Content = "0";
                    NSParContract.BScontract.Document = HTMLtoXAML.FlowDocumentFromString("Passed Out", System.Windows.TextAlignment.Center);
                } else {
                    t2Call = Calls.Instance.getCall(t2ParContract.NorthSouthBestScoringContract);
                    NSParContract.BSscore.Content = t2ParContract.NorthSouthBestScoringContractScore.ToString();
                    NSParContract.BStricks.Content = t2ParContract.TricksAvailable[t2ParContract.NorthSouthBestScoringContractDeclarer][t2Call.Strain].ToString();
                    NSParContract.BScontract.Document = HTMLtoXAML.FlowDocumentFromString(t2Call.getShortHTMLTitle(), System.Windows.TextAlignment.Center);
                }

                // East-West counterpart of the North-South highest-making block: 0 leaves the
                // cells blank.
                if (t2ParContract.EastWestHighestMakingContract == 0) {
                    EWParContract.HMscore.Content = "";
                    EWParContract.HMtricks.Content = "";
                    EWParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Center);
                } else {
                    t2Call = Calls.Instance.getCall(t2ParContract.EastWestHighestMakingContract);
                    EWParContract.HMscore.Content = t2ParContract.EastWestHighestMakingContractScore.ToString();
                    EWParContract.HMtricks.Content = t2ParContract.TricksAvailable[t2ParContract.EastWestHighestMakingContractDeclarer][t2Call.Strain].ToString();
                    EWParContract.HMcontract.Document = HTMLtoXAML.FlowDocumentFromString(t2Call.getShortHTMLTitle(), System.Windows.TextAlignment.Center);
                }

                // East-West counterpart of the North-South best-scoring block: 0 is shown as
                // Passed Out with a score and trick count of 0.
                if (t2ParContract.EastWestBestScoringContract == 0) {
                    EWParContract.BSscore.Content = "0";
                    EWParContract.BStricks.Content = "0";
                    EWParContract.BScontract.Document = HTMLtoXAML.FlowDocumentFromString("Passed Out", System.Windows.TextAlignment.Center);
                } else {
                    t2Call = Calls.Instance.getCall(t2ParContract.EastWestBestScoringContract);
                    EWParContract.BSscore.Content = t2ParContract.EastWestBestScoringContractScore.ToString();
                    EWParContract.BStricks.Content = t2ParContract.TricksAvailable[t2ParContract.EastWestBestScoringContractDeclarer][t2Call.Strain].ToString();
                    EWParContract.BScontract.Document = HTMLtoXAML.FlowDocumentFromString(t2Call.getShortHTMLTitle(), System.Windows.TextAlignment.Center);
                }

                // Column indexes 0 to 4 run clubs, diamonds, hearts, spades, notrump; each seat's
                // five values fill that seat's line of the trick grid.
                NorthClubs.Content = t2ParContract.TricksAvailable[0][0].ToString();
                NorthDiams.Content = t2ParContract.TricksAvailable[0][1].ToString();
                NorthHearts.Content = t2ParContract.TricksAvailable[0][2].ToString();
                NorthSpades.Content = t2ParContract.TricksAvailable[0][3].ToString();
                NorthNT.Content = t2ParContract.TricksAvailable[0][4].ToString();
                // South is row 2 and East row 1, so the grid is not filled in row order.
                SouthClubs.Content = t2ParContract.TricksAvailable[2][0].ToString();
                SouthDiams.Content = t2ParContract.TricksAvailable[2][1].ToString();
                SouthHearts.Content = t2ParContract.TricksAvailable[2][2].ToString();
                SouthSpades.Content = t2ParContract.TricksAvailable[2][3].ToString();
                SouthNT.Content = t2ParContract.TricksAvailable[2][4].ToString();
                EastClubs.Content = t2ParContract.TricksAvailable[1][0].ToString();
                EastDiams.Content = t2ParContract.TricksAvailable[1][1].ToString();
                EastHearts.Content = t2ParContract.TricksAvailable[1][2].ToString();
                EastSpades.Content = t2ParContract.TricksAvailable[1][3].ToString();
                EastNT.Content = t2ParContract.TricksAvailable[1][4].ToString();
                WestClubs.Content = t2ParContract.TricksAvailable[3][0].ToString();
                WestDiams.Content = t2ParContract.TricksAvailable[3][1].ToString();
                WestHearts.Content = t2ParContract.TricksAvailable[3][2].ToString();
                WestSpades.Content = t2ParContract.TricksAvailable[3][3].ToString();
                WestNT.Content = t2ParContract.TricksAvailable[3][4].ToString();
            }
        }
        /// <summary>
        /// Prints the whole control as it is currently shown, including any empty cells or
        /// highlight.
        /// </summary>
        private void OnPrint(object sender, System.Windows.RoutedEventArgs e)
        {
            // Create the print dialog object and set options
            System.Windows.Controls.PrintDialog t2PrintDialog = new PrintDialog();

            // Display the dialog. This returns true if the user presses the Print button.
            System.Nullable<bool> printDialogResult = t2PrintDialog.ShowDialog();
            // GetValueOrDefault treats a null dialog result the same as Cancel, so nothing is
            // printed unless Print was pressed.
            if (printDialogResult.GetValueOrDefault())
            {
                // Print the visual to the printer.
                t2PrintDialog.PrintVisual(this, "Printing a UserControl");
            }
        }
        /// <summary>
        /// Asks the game manager to stop the par request and hides CalcPar at once, without waiting
        /// for a result. The cells keep their blank values until updateData runs again.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            GameManager.Instance.Request_ParContract_stop();
            CalcPar.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
