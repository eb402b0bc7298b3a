/*
 * Shows the duplicate-bridge result of a deal. LoadScore fills labels and two rich text boxes from
 * a dictionary of string values keyed by short codes. When the player's seat is 1 or 3, it swaps
 * the y and b columns and negates the two score values. ClearCurrentDuplicate blanks these fields
 * again, and the button and mouse handlers pass control to the shared GameManager and
 * WebViewController instances.
 */
using System;
using Awesomium.Core;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Awesomium.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace BridgeBaron.GUI
{
    /// Interaction logic for DuplicateScore.xaml
    public partial class DuplicateScore : Page,Models.iExtraFrame
    {
        public DuplicateScore()
        {
        	InitializeComponent();
        }
        
     	void LoadNextDeal(object sender, RoutedEventArgs e)
     	  {
     	   	// Starts a game through the shared GameManager instance, with true as the argument.
     	   	Models.GameManager.Instance.startGame(true);
     	  }
     	
     	public void LoadScore(Dictionary<string,string> score)
     	{
     		// A null dictionary leaves every field as it was, so the previous deal's values stay
     		// on screen.
     		if (score == null)
     			return;
     		t1t.Content = Types.BBStrings.GetStringValue(score, "t1t");
     		t1o.Content = Types.BBStrings.GetStringValue(score, "t1o");
     		t1b.Content = Types.BBStrings.GetStringValue(score, "t1b");
     		
     		t2t.Content = Types.BBStrings.GetStringValue(score, "t2t");
     		t2o.Content = Types.BBStrings.GetStringValue(score, "t2o");
     		t2b.Content = Types.BBStrings.GetStringValue(score, "t2b");
     		
     		nb.Content = Types.BBStrings.GetStringValue(score, "nb");     		
     		
     		// The "t1chtml" value is used when that key is present, and "t1c" otherwise. Either
     		// value is URL-decoded and then converted from HTML into a left-aligned FlowDocument.
     		if (score.ContainsKey("t1chtml"))
     			t1c.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(Types.BBStrings.GetStringURLDecodedValue(score, "t1chtml"), TextAlignment.Left);
     		else
     			t1c.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(Types.BBStrings.GetStringURLDecodedValue(score, "t1c"), TextAlignment.Left);
     		// Same rule for the second box: "t2chtml" is used when present, and "t2c" otherwise.
     		if (score.ContainsKey("t2chtml"))
     			t2c.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(Types.BBStrings.GetStringURLDecodedValue(score, "t2chtml"), TextAlignment.Left);
     		else
     			t2c.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(Types.BBStrings.GetStringURLDecodedValue(score, "t2c"), TextAlignment.Left);
     		
     		// For seats 1 and 3, the y labels show the b values and the b labels show the y
     		// values. ys and bs keep their own keys but are negated, so an "ys" of "420" is shown
     		// as "-420".
     		if (Models.GameManager.gameData.MySeat == 1 || Models.GameManager.gameData.MySeat == 3) {
     			try
     			{
     				// Convert.ToInt32 throws on text that is not a whole number, such as "abc".
     				// The catch then shows an empty label instead of letting the error escape.
     				ys.Content = (Convert.ToInt32(Types.BBStrings.GetStringValue(score, "ys")) * -1).ToString();
     			}
     			catch (Exception)
     			{
     				ys.Content = "";
     			}
     			try
     			{
     				bs.Content = (Convert.ToInt32(Types.BBStrings.GetStringValue(score, "bs")) * -1).ToString();
     			}
     			catch (Exception)
     			{
     				bs.Content = "";
     			}
     			yd.Content = Types.BBStrings.GetStringValue(score, "bd");
     			yi.Content = Types.BBStrings.GetStringValue(score, "bi");
     			yt.Content = Types.BBStrings.GetStringValue(score, "bt");
     			bd.Content = Types.BBStrings.GetStringValue(score, "yd");
     			bi.Content = Types.BBStrings.GetStringValue(score, "yi");
     			bt.Content = Types.BBStrings.GetStringValue(score, "yt");		
     		} else {
     			ys.Content = Types.BBStrings.GetStringValue(score, "ys");
     			yd.Content = Types.BBStrings.GetStringValue(score, "yd");
     			yi.Content = Types.BBStrings.GetStringValue(score, "yi");
     			bs.Content = Types.BBStrings.GetStringValue(score, "bs");
     			bd.Content = Types.BBStrings.GetStringValue(score, "bd");
     			bi.Content = Types.BBStrings.GetStringValue(score, "bi");
     			yt.Content = Types.BBStrings.GetStringValue(score, "yt");
     			bt.Content = Types.BBStrings.GetStringValue(score, "bt");	
     		}
     	}
     	public void ClearCurrentDuplicate()
     	{
     		// The fields are reset only while t2t shows no text. If t2t already holds a value, the
     		// method returns and nothing is cleared.
     		if (((string) t2t.Content).Length > 0)
     			return;
     		t1t.Content = "";
     		t1o.Content = "";
     		t1b.Content = "";
     		
     		t2t.Content = "";
     		t2o.Content = "";
     		t2b.Content = "";

     		ys.Content = "";
     		yd.Content = "";
     		yi.Content = "";
     		
     		bs.Content = "";
     		bd.Content = "";
     		bi.Content = "";

     		ys.Content = "";
     		bs.Content = "";

     		// An empty string is converted into an empty FlowDocument, which clears both comment
     		// boxes.
     		t1c.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString("", TextAlignment.Left);
     		t2c.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString("", TextAlignment.Left);
     	}
     	
     	public void LoadInterpretation(Dictionary<string,string> auctionInterpretation)
     	{
     	}
     	
     	public void ShowComulative(bool comulative, Models.TournamentSession tsession)
     	{
     	}
     	
     	
     	void DuplicateScorePage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
     	 {

     	 }
		void DetailsButton_Click(object sender, RoutedEventArgs e)
		{
			// The comparison of this deal is opened through GameManager.
			Models.GameManager.Instance.ShowDealReviewCompareWindow();
		}
		
		void NextDealButton_Click(object sender, RoutedEventArgs e)
		{
			// Moving to the next deal is left to GameManager.
			Models.GameManager.Instance.NextDealAction();
		}
		
		void Border_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Clicking the border loads the "IMPtable.html" help file, whose path comes from
			// FileHelper, into the web view as a Uri.
			Controllers.WebViewController.Instance.loadURL(new Uri(Helpers.FileHelper.getGenHelpFile("IMPtable.html")));
		}
    }
}
