/*
 * A WPF user control that shows a finished deal for review: the auction, the deal number, the
 * vulnerability and a grid of trick panels. The constructor sets the Comment and Details buttons'
 * visibility from the shared GameManager.gameData and binds the Rotate property to that object.
 * When Rotate changes, the compass labels on the first child of Tricks are updated. LoadTricks
 * clears the rows through ResetTricks and then fills them from each seat's played cards; Reset
 * clears them too and empties the auction. The button handlers pass their work on to
 * GameManager.Instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using BridgeBaron.Enum;
using BridgeBaron.Models;
using BridgeBaron.Types;
using BridgeBaron.Helpers;
using BridgeBaron.Classes.Common;

namespace BridgeBaron.GUI
{
	public partial class DealReview : UserControl
	{
		public DealReview()
		{
			this.InitializeComponent();
			// With no game data, both buttons keep their XAML visibility and Rotate is never
			// bound, so it stays at its default of -1.
			if(GameManager.gameData == null) return;
			if( GameManager.gameData.ChallengesMode || GameManager.gameData.LibraryMode )
				Button_Comment.Visibility = Visibility.Visible;
			else
				Button_Comment.Visibility = Visibility.Hidden;
			// Details is visible only for duplicate games played outside challenges mode.
			if( GameManager.gameData.gameType != eGameType.DUPLICATE ||
					GameManager.gameData.ChallengesMode )
				Button_Details.Visibility = Visibility.Hidden;
			else
				Button_Details.Visibility = Visibility.Visible;
			// Binding Rotate to gameData's Rotate is the only thing here that sets this property,
			// so OnRotateChanged is driven from the game data.
			Binding binding = new Binding("Rotate");
			binding.Source = GameManager.gameData;
			// Bind the new data source to the Rotate dependency property.
			BindingOperations.SetBinding(this, DealReview.RotateProperty, binding);

		}
		public int Rotate
		{
			get { return (int)GetValue(DealReview.RotateProperty); }
			set { SetValue(DealReview.RotateProperty, value); }
		}

		// Using a DependencyProperty as the backing store for Rotate.  This enables animation, styling, binding, etc...
		public static DependencyProperty RotateProperty =
				DependencyProperty.Register("Rotate", typeof(int), typeof(DealReview),
				new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnRotateChanged)));

		/// <summary>
		/// Child 0 of Tricks is the header panel, and each 90-degree step moves every seat one side
		/// clockwise; at 90, for example, top shows seat 3, right 0, bottom 1 and left 2. Any other
		/// value, including the default -1, leaves the labels as they are.
		/// </summary>
		protected static void OnRotateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			DealReview dr = (DealReview)source;
			TrickReview tr = (TrickReview)dr.Tricks.Children[0];
			switch ((int)e.NewValue)
			{
				case 0:
					tr.toplabel = Player.playerShortStr(0);
					tr.rightlabel = Player.playerShortStr(1);
					tr.bottomlabel = Player.playerShortStr(2);
					tr.leftlabel = Player.playerShortStr(3);
					break;
				case 90:
					tr.toplabel = Player.playerShortStr(3);
					tr.rightlabel = Player.playerShortStr(0);
					tr.bottomlabel = Player.playerShortStr(1);
					tr.leftlabel = Player.playerShortStr(2);
					break;
				case 180:
					tr.toplabel = Player.playerShortStr(2);
					tr.rightlabel = Player.playerShortStr(3);
					tr.bottomlabel = Player.playerShortStr(0);
					tr.leftlabel = Player.playerShortStr(1);
					break;
				case 270:
					tr.toplabel = Player.playerShortStr(1);
					tr.rightlabel = Player.playerShortStr(2);
					tr.bottomlabel = Player.playerShortStr(3);
					tr.leftlabel = Player.playerShortStr(0);
					break;
			}
		}
		
		/// <summary>
		/// Alpha values of 20 and 50 make the red and gray brushes faint tints, while the green
		/// brush is opaque.
		/// </summary>
		public static readonly SolidColorBrush redBrush = new SolidColorBrush(Color.FromArgb((byte)(20), (byte)251, (byte)30, (byte)30));
		public static readonly SolidColorBrush greenBrush = new SolidColorBrush(Colors.LightGreen);
		public static readonly SolidColorBrush grayBrush = new SolidColorBrush(Color.FromArgb((byte)(50), (byte)224, (byte)224, (byte)224));

		public void LoadAuction(ObservableCollection<int> calls, int Dealer)
		{
			AuctionBox.LoadAuction(calls, Dealer);
		}

		public void LoadAuction(ObservableCollection<BridgeBaronEngine.wCallInfo> calls, int Dealer)
		{
			this.AuctionBox.LoadAuction(calls, Dealer);
		}

		public void Reset(bool NSVuln, bool EWVuln, string dealnumber, string shortdealnumber)
		{
			this.AuctionBox.NSVulnerability = NSVuln;
			this.AuctionBox.EWVulnerability = EWVuln;
			this.DealNumber.Text = dealnumber;
			this.ShortDealNumber.Text = shortdealnumber;
			// Passing an empty call list clears the auction, with 3 as the dealer index.
			this.AuctionBox.LoadAuction(new ObservableCollection<int>(), 3);
			ResetTricks();
		}

		public void ResetTricks()
		{
			// Rows start at child 1 because child 0 is the header, so Tricks needs at least 14
			// children.
			for (int i = 0; i < 13; i++)
			{
				TrickReview child = this.Tricks.Children[i + 1] as TrickReview;
				child.Background = null;
				child.TopCardView.BorderBrush = null;
				child.RightCardView.BorderBrush = null;
				child.BottomCardView.BorderBrush = null;
				child.LeftCardView.BorderBrush = null;
				child.topcard = null;
				child.rightcard = null;
				child.bottomcard = null;
				child.leftcard = null;
			}
		}

		/// <summary>
		/// Row i+1 gets card i from each hand's cardsToTrick, with north at the top, east on the
		/// right, south at the bottom and west on the left. A card whose TrickPosition is 1 gets a
		/// black border. A winning card colours its row green for north or south and red for east
		/// or west; the reset at the start clears any earlier colour.
		/// </summary>
		public void LoadTricks(Collection<HandController> HandControllersByPosition)
		{
			this.ResetTricks();
			// The list must hold at least four entries, in the order north, east, south, west.
			HandController north = HandControllersByPosition[0];
			int i = 0;
			TrickReview child;
			Card card;
			while (i < north.cardsToTrick.Count)
			{
				// This check stops early when a hand has played more cards than there are rows.
				if (!((i + 1) < this.Tricks.Children.Count))
				{ break; }

				child = this.Tricks.Children[i + 1] as TrickReview;
				card = north.cardsToTrick[i];
				child.topcard = card;
				if (card.TrickPosition == 1)
					child.TopCardView.BorderBrush = CardDeck.blackBrush;
				else
					child.TopCardView.BorderBrush = null;
				if (card.winnerCard)
					child.Background = greenBrush;
				i++;
			}
			HandController east = HandControllersByPosition[1];
			for (i = 0; i < east.cardsToTrick.Count; i++)
			{
				if (!((i + 1) < this.Tricks.Children.Count))
				{ break; }
				
				child = this.Tricks.Children[i + 1] as TrickReview;
				card = east.cardsToTrick[i];
				child.rightcard = card;
				if (card.TrickPosition == 1)
					child.RightCardView.BorderBrush = CardDeck.blackBrush;
				else
					child.RightCardView.BorderBrush = null;
				if (card.winnerCard)
					child.Background = redBrush;
			}

			HandController south = HandControllersByPosition[2];
			for (i = 0; i < south.cardsToTrick.Count; i++)
			{
				if (!((i + 1) < this.Tricks.Children.Count))
				{ break; }

				child = this.Tricks.Children[i + 1] as TrickReview;
				card = south.cardsToTrick[i];
				child.bottomcard = card;
				if (card.TrickPosition == 1)
					child.BottomCardView.BorderBrush = CardDeck.blackBrush;
				else
					child.BottomCardView.BorderBrush = null;
				if (card.winnerCard)
					child.Background = greenBrush;
			}

			HandController west = HandControllersByPosition[3];
			for (i = 0; i < west.cardsToTrick.Count; i++)
			{
				// Return has the same effect as break here, because this is the last loop.
				if (!((i + 1) < this.Tricks.Children.Count))
				{ return; }

				child = this.Tricks.Children[i + 1] as TrickReview;
				card = west.cardsToTrick[i];
				child.leftcard = card;
				if (card.TrickPosition == 1)
					child.LeftCardView.BorderBrush = CardDeck.blackBrush;
				else
					child.LeftCardView.BorderBrush = null;
				if (card.winnerCard)
					child.Background = redBrush;
			}
		}

		// Details
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (GameManager.gameData == null) return;
			GameManager.Instance.ShowDealReviewCompareWindow();
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			if (GameManager.gameData == null) return;
			GameManager.Instance.showComment(false);
		}

		private void printdeal_Click(object sender, RoutedEventArgs e)
		{
			if (GameManager.gameData == null) return;
			GameManager.Instance.PrintDealWindow();
		}


		private void emailus_Click(object sender, RoutedEventArgs e)
		{
		}

		private void savedeal_Click(object sender, RoutedEventArgs e)
		{
			// In demo mode a message is shown and nothing is saved.
			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoSaveDeal"), null, null,
							BBStrings.GetString("OK"), null, default(Point));
				mp.ShowDialog();
			}
			else
			{
				String filename = FileHelper.getMyDeals();
				GameManager.Instance.SaveDeal();
			}
		}
	}
}
