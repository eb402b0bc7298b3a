/*
 * Shows a rubber bridge score sheet on a WPF page, taking every value from a dictionary keyed by
 * short field names. The constructor sets the localized partnership captions. LoadScore then fills
 * the labels directly and turns HTML fragments into FlowDocuments for the rich-text boxes. The
 * iExtraFrame methods are empty, so LoadScore is the only call that changes what the page shows.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using BridgeBaron.Engine;
using BridgeBaron.Types;
using System.Windows;
using MarkupConverter;
using BridgeBaron.Models;
using System.Diagnostics.CodeAnalysis;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for RubberScore.xaml
    /// </summary>
    public partial class RubberScore : Page, iExtraFrame
    {

        public RubberScore()
        {
            // InitializeComponent creates the named controls, so it must run before the captions
            // are assigned.
            InitializeComponent();
            
            lNorthSouth.Content = BBStrings.GetString("NorthSouth");
            lEastWest.Content = BBStrings.GetString("EastWest");
        }
        public void LoadScore(Dictionary<string, string> score)
        {
            // A null dictionary leaves whatever the page showed from an earlier call.
            if (score == null) return;
            // Newlines in the decoded text become <br/> before localizing and conversion, so line
            // breaks survive the HTML-to-FlowDocument step.
            nsa.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.LocalizeRubberScore(BBStrings.GetStringURLDecodedValue(score, "nsa").Replace("\n", "<br/>")), System.Windows.TextAlignment.Left);
            ewa.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.LocalizeRubberScore(BBStrings.GetStringURLDecodedValue(score, "ewa").Replace("\n", "<br/>")), System.Windows.TextAlignment.Left);

            // Plain fields go straight into label Content without URL decoding.
            nsg1.Content = BBStrings.GetStringValue(score,"nsg1");
            nsg2.Content = BBStrings.GetStringValue(score,"nsg2");
            nsg3.Content = BBStrings.GetStringValue(score,"nsg3");
            // The check uses the raw value, but the box shows the decoded value with the shared
            // "contract" value appended. For example, when nscg1 is set, the box shows nscg1's
            // text followed by the contract text. An empty value gets an empty document, which
            // clears text left from a previous load.
            if (BBStrings.GetStringValue(score,"nscg1").Length > 0) nscg1.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score,"nscg1") + BBStrings.GetStringURLDecodedValue(score,"contract"), System.Windows.TextAlignment.Left);
            else nscg1.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Left);

            if (BBStrings.GetStringValue(score,"nscg2").Length > 0) nscg2.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score,"nscg2") + BBStrings.GetStringURLDecodedValue(score,"contract"), System.Windows.TextAlignment.Left);
            else nscg2.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Left);

            if (BBStrings.GetStringValue(score,"nscg3").Length > 0) nscg3.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score,"nscg3") + BBStrings.GetStringURLDecodedValue(score,"contract"), System.Windows.TextAlignment.Left );
            else nscg3.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Left);

            // East-west rows follow the same pattern as north-south, reading the ew-prefixed keys.
            ewg1.Content = BBStrings.GetStringValue(score, "ewg1");
            ewg2.Content = BBStrings.GetStringValue(score, "ewg2");
            ewg3.Content = BBStrings.GetStringValue(score, "ewg3");
            if (BBStrings.GetStringValue(score, "ewcg1").Length > 0) ewcg1.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score,"ewcg1") + BBStrings.GetStringURLDecodedValue(score,"contract"), System.Windows.TextAlignment.Left);
            else ewcg1.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Left);

            if (BBStrings.GetStringValue(score, "ewcg2").Length > 0) ewcg2.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score,"ewcg2") + BBStrings.GetStringURLDecodedValue(score,"contract"), System.Windows.TextAlignment.Left);
            else ewcg2.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Left);

            if (BBStrings.GetStringValue(score, "ewcg3").Length > 0) ewcg3.Document = HTMLtoXAML.FlowDocumentFromString(BBStrings.GetStringURLDecodedValue(score,"ewcg3") + BBStrings.GetStringURLDecodedValue(score,"contract"), System.Windows.TextAlignment.Left);
            else ewcg3.Document = HTMLtoXAML.FlowDocumentFromString("", System.Windows.TextAlignment.Left);


            // Totals and the last three fields are shown raw, like the other label values.
            nstotal.Content = BBStrings.GetStringValue(score,"nstotal");
            ewtotal.Content = BBStrings.GetStringValue(score,"ewtotal");
            nsgt.Content = BBStrings.GetStringValue(score,"nsgt");
            ewgt.Content = BBStrings.GetStringValue(score,"ewgt");
            gtl.Content = BBStrings.GetStringValue(score,"gtl");
        }

        #region iExtraFrame Members

        /// <summary>
        /// Interpretation data is ignored on this page.
        /// </summary>
        public void LoadInterpretation(Dictionary<string, string> auctionInterpretation)
        {
        }

        /// <summary>
        /// Does nothing; the flag and session are not used.
        /// </summary>
        public void ShowComulative(bool comulative, TournamentSession tsession)
        {
        }

        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void ClearCurrentDuplicate()
        {            
        }

        #endregion
    }
}
