/*
 * Fills a hand-evaluation panel showing per-suit and total point and trick counts, with a
 * selectable list of explanations for each count type. The constructor sets the localized row
 * labels, builds the six explanation entries and binds them to the list. updateData either blanks
 * every cell or fills them from an engine result, with suits indexed 0 to 3 as clubs, diamonds,
 * hearts and spades. Choosing an entry shows its description text. For distribution points, the
 * text depends on which point-count setting applies to the side currently shown at the bottom.
 */
#define CODE_ANALYSIS
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using BridgeBaronEngine;
using BridgeBaron.Types;
using BridgeBaron.Types.Engine;
using BridgeBaron.GUI;
using System.Media;
using BridgeBaron.Models;
using System.Diagnostics.CodeAnalysis;

namespace BridgeBaron.GUI
{
    public partial class HandEvaluation : UserControl
    {
        /// <summary>
        /// The position of each entry matters: the selection handler identifies distribution points
        /// by index 1, so reordering these Add calls changes which entry gets the
        /// count-method-specific text.
        /// </summary>
        public ObservableCollection<CountExplanation> explanations = new ObservableCollection<CountExplanation>();
        #region Public methods

        public HandEvaluation()
        {
            InitializeComponent();

            lYourHandPoints.Content = BBStrings.GetString("YourHandPoints");
            lYourHandTricks.Content = BBStrings.GetString("YourHandTricks");
            lHCP.Content = BBStrings.GetString("HighCardPoints");
            lDP.Content = BBStrings.GetString("DistributionPoints");
            lBP.Content = BBStrings.GetString("BiddingPoints");
            lTP.Content = BBStrings.GetString("TotalPoints");
            lPointTotal.Content = BBStrings.GetString("Total");
            lQT.Content = BBStrings.GetString("QuickTricks");
            lPT.Content = BBStrings.GetString("PlayingTricks");
            lTricksTotal.Content = BBStrings.GetString("Total");
            
            explanations.Add(new CountExplanation(BBStrings.GetString("HighCardPoints"), BBStrings.GetString("ExplHCP"), null, null, null));
            // Only distribution points carries four descriptions, one per counting method. The
            // other entries pass null for the last three arguments.
            explanations.Add(new CountExplanation(BBStrings.GetString("DistributionPoints"), BBStrings.GetString("ExplDPSSC"),BBStrings.GetString("ExplDPLSC"),BBStrings.GetString("ExplDPLMC"),BBStrings.GetString("ExplDPFDC")));
            explanations.Add(new CountExplanation(BBStrings.GetString("BiddingPoints"), BBStrings.GetString("ExplBP"), null, null, null));
            explanations.Add(new CountExplanation(BBStrings.GetString("TotalPoints"), BBStrings.GetString("ExplTP"), null, null, null));
            explanations.Add(new CountExplanation(BBStrings.GetString("QuickTricks"), BBStrings.GetString("ExplQT"), null, null, null));
            explanations.Add(new CountExplanation(BBStrings.GetString("PlayingTricks"), BBStrings.GetString("ExplPT"), null, null, null));
            ExplTitles.ItemsSource = explanations;
        }
        /// <summary>
        /// Passing null clears every cell to an empty string instead of showing stale numbers.
        /// </summary>
        public void updateData(HandEvaluationData handData)
        {
            if (handData == null)
            {
                HCP_Clubs.Content = "";
                HCP_Diams.Content = "";
                HCP_Hearts.Content = "";
                HCP_Spades.Content = "";
                HCP_Total.Content = "";

                DP_Clubs.Content = "";
                DP_Diams.Content = "";
                DP_Hearts.Content = "";
                DP_Spades.Content = "";
                DP_Total.Content ="";

                BP_Clubs.Content = "";
                BP_Diams.Content = "";
                BP_Hearts.Content = "";
                BP_Spades.Content = "";
                BP_Total.Content ="";

                TP_Clubs.Content = "";
                TP_Diams.Content = "";
                TP_Hearts.Content = "";
                TP_Spades.Content = "";
                TP_Total.Content ="";

                QT_Clubs.Content = "";
                QT_Diams.Content = "";
                QT_Hearts.Content = "";
                QT_Spades.Content = "";
                QT_Total.Content ="";

                PT_Clubs.Content = "";
                PT_Diams.Content = "";
                PT_Hearts.Content = "";
                PT_Spades.Content = "";
                PT_Total.Content = "";
            } else {
                // Array index 0 is clubs, 1 diamonds, 2 hearts and 3 spades. This mapping is used
                // for every row below.
                HCP_Clubs.Content = handData.SuitHighCardPoints[0].ToString();
                HCP_Diams.Content = handData.SuitHighCardPoints[1].ToString();
                HCP_Hearts.Content = handData.SuitHighCardPoints[2].ToString();
                HCP_Spades.Content = handData.SuitHighCardPoints[3].ToString();
                HCP_Total.Content = handData.HighCardPoints.ToString();

                DP_Clubs.Content = handData.SuitDistributionPoints[0].ToString();
                DP_Diams.Content = handData.SuitDistributionPoints[1].ToString();
                DP_Hearts.Content = handData.SuitDistributionPoints[2].ToString();
                DP_Spades.Content = handData.SuitDistributionPoints[3].ToString();
                DP_Total.Content = handData.DistributionPoints.ToString();

                BP_Clubs.Content = handData.SuitBiddingPoints[0].ToString();
                BP_Diams.Content = handData.SuitBiddingPoints[1].ToString();
                BP_Hearts.Content = handData.SuitBiddingPoints[2].ToString();
                BP_Spades.Content = handData.SuitBiddingPoints[3].ToString();
                BP_Total.Content = handData.BiddingPoints.ToString();
             
                // The per-suit total is summed here from the three per-suit arrays. The Total cell
                // instead shows handData.TotalPoints as given. For example, clubs with 4 HCP, 1 DP
                // and 0 BP shows 5.
                TP_Clubs.Content = (handData.SuitBiddingPoints[0] + handData.SuitDistributionPoints[0] + handData.SuitHighCardPoints[0]).ToString();
                TP_Diams.Content = (handData.SuitBiddingPoints[1] + handData.SuitDistributionPoints[1] + handData.SuitHighCardPoints[1]).ToString();
                TP_Hearts.Content = (handData.SuitBiddingPoints[2] + handData.SuitDistributionPoints[2] + handData.SuitHighCardPoints[2]).ToString();
                TP_Spades.Content = (handData.SuitBiddingPoints[3] + handData.SuitDistributionPoints[3] + handData.SuitHighCardPoints[3]).ToString();
                TP_Total.Content = handData.TotalPoints.ToString();

                // Trick counts are stored doubled so they can hold half tricks as integers.
                // Dividing by 2.0 rather than 2 keeps the half: a stored 3 displays as 1.5, and a
                // stored 4 as 2.
                QT_Clubs.Content = (handData.SuitQuickTricksX2[0] / 2.0).ToString();
                QT_Diams.Content = (handData.SuitQuickTricksX2[1] / 2.0).ToString();
                QT_Hearts.Content = (handData.SuitQuickTricksX2[2] / 2.0).ToString();
                QT_Spades.Content = (handData.SuitQuickTricksX2[3] / 2.0).ToString();
                QT_Total.Content = (handData.QuickTricksX2 / 2.0).ToString();

                PT_Clubs.Content = (handData.SuitPlayingTricksX2[0] / 2.0).ToString();
                PT_Diams.Content = (handData.SuitPlayingTricksX2[1] / 2.0).ToString();
                PT_Hearts.Content = (handData.SuitPlayingTricksX2[2] / 2.0).ToString();
                PT_Spades.Content = (handData.SuitPlayingTricksX2[3] / 2.0).ToString();
                PT_Total.Content = (handData.PlayingTricksX2 / 2.0).ToString();
            }
        }
        private void ExplTitles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          // Index 1 is the distribution points entry, the second one added in the constructor.
          if (ExplTitles.SelectedIndex == 1)
          {
              int explType = -1;
              // A rotate value of 0 or 180 uses the North-South count setting, and any other value
              // uses the East-West one.
              if (GameManager.gameData.rotate == 0 || GameManager.gameData.rotate == 180)
                  explType = Properties.Settings.Default.NSPointCount;
              else
                  explType = Properties.Settings.Default.EWPointCount;
              
              // Setting 1 shows ShortCountDescription, 2 LaMCountDescription and 3
              // ForumDCountDescription. Any other value, including the initial -1, falls back to
              // LongCountDescription.
              switch (explType)
              {
                  case 1:
                          ExplDesc.Text =((CountExplanation)ExplTitles.SelectedItem).ShortCountDescription;
                          break;
                  case 2:
                          ExplDesc.Text = ((CountExplanation)ExplTitles.SelectedItem).LaMCountDescription;
                          break;
                  case 3:
                          ExplDesc.Text = ((CountExplanation)ExplTitles.SelectedItem).ForumDCountDescription;
                          break;
                  default:
                          ExplDesc.Text = ((CountExplanation)ExplTitles.SelectedItem).LongCountDescription;
                          break;
                }
          } else 
            ExplDesc.Text = ((CountExplanation)ExplTitles.SelectedItem).ShortCountDescription;
        }
        #endregion
    }

}
