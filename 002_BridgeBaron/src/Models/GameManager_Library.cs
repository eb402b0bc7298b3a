/*
 * Plays deals taken from library files, each loaded by file path and index, with the recorded
 * auction shown in the deal review. When gameData.ExtraHint is set, play becomes guided. Each
 * human call is checked against the recorded calls, and each card before the critical trick
 * against the engine's hint. A mismatch raises a question whose OK shows the deal comments and
 * whose Cancel shows a hint. Bid footnotes and the critical-play comment appear as modal poppers,
 * and comments containing "http" are opened as a web address instead of being shown.
 */
using System;
using System.Windows;

using BridgeBaron.Helpers;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.ViewModels;
using BridgeBaron.Types;

using BridgeBaronEngine;
using System.Linq;
using System.Collections.ObjectModel;

namespace BridgeBaron.Models {
	public class GameManager_Library : GameManager {
		public GameManager_Library() {
			try {
			} catch (Exception e) { MessageBox.Show("GameManager_Library() : " + e.Message); }
		}
		/// <summary>
		/// Does nothing without a current deal. If the engine cannot load it, the hands, evaluation
		/// and deal review are left untouched.
		/// </summary>
		public override void loadDeal() {
			if (gameData.CurrentDeal == null) return;
			SuitOrder = 3;
			if (ts.loadLoadDealFromPPL(gameData.CurrentDeal.libraryFile.FilePath, gameData.CurrentDeal.index, gameData.CurrentDeal.libraryFile.isPPL)) {
				refreshHands();
				TableWindow.HandEvaluation.updateData(ts.CurrentPlayerHandEvaluation);
				TableWindow.DealReview.LoadAuction(new ObservableCollection<int>(ts.PPLCalls), ts.Dealer);
			}
		}
		/// <summary>
		/// value and lvalue are not used: the deal reloaded is always gameData's current deal, and
		/// a failed load returns the user to the picker.
		/// </summary>
		protected override void LoadDealNumber(int value, string lvalue) {
			SuitOrder = 3;
			if (ts.loadLoadDealFromPPL(gameData.CurrentDeal.libraryFile.FilePath, gameData.CurrentDeal.index, gameData.CurrentDeal.libraryFile.isPPL)) {
				refreshHands();
				TableWindow.HandEvaluation.updateData(ts.CurrentPlayerHandEvaluation);
			} else {
				pickNewDeal();
			}
		}
		/// <summary>
		/// Nothing starts while NewEditMode is set; asking for the next deal opens the picker
		/// instead of advancing.
		/// </summary>
		public override void startGame(bool nextdeal) {
			if (gameData.NewEditMode) return;
			if (!nextdeal) {
				base.startGame(nextdeal);
			} else
				pickNewDeal();
		}
		/// <summary>
		/// Returns at once if the picker is already showing. Otherwise it also cancels any running
		/// par-contract calculation before hiding the table.
		/// </summary>
		public override void pickNewDeal() {
			if (TableWindow.Viewbox_CenterMisc.Visibility == Visibility.Visible) return;
			// The computer's pending call or card is dropped, so the hidden deal does not play on.
			cancelPending();
			t2ParContract.CancelCalculation();
			if (BiddingBoxWindow != null) BiddingBoxWindow.Visibility = Visibility.Collapsed;
			bridgeTable.Visibility = Visibility.Hidden;
			TableWindow.Viewbox_CenterMisc.Visibility = Visibility.Visible;
			TableWindow.BottomBar.Visibility = Visibility.Collapsed;
		}
		/// <summary>
		/// Without ExtraHint the base handles the card unchanged; the guided path below runs its
		/// own checks first.
		/// </summary>
		public override bool makePlay(int suit, int rank) {
			if (!gameData.ExtraHint) {
				return base.makePlay(suit, rank);
			} else {
				bool wasCloseTrick = false;
				if (CloseTrickSemaphor) {
					CloseTrickAction();
					wasCloseTrick = true;
				}
				tc.RequestStop();
				// If closing the trick left it the computer's turn, the clicked card is not
				// played: play simply resumes on the dispatcher and true is returned.
				if (wasCloseTrick && !ts.IsHumanTurn) {
					this.Dispatcher.BeginInvoke(new Action(() => playOutDeal()));
					return true;
				}
				// While the critical trick has not yet been completed, only the engine's hinted
				// card is accepted; for example CriticalTrick 5 with NumberOfTricks 4 still
				// enforces it.
				if (ts.CriticalTrick > ts.NumberOfTricks) {
					wCard c = ts.getPlayHint(ts.CurrentPlayer, true, true);
					if (c.Rank != rank || c.Suit != suit) {
						MessagePopper mp2 = new MessagePopper(ecMessageTags.ASK_PLAY_HINT, BBStrings.GetString("GuidedPlay"), BBStrings.GetString("NotRequiredPlay"), BBStrings.GetString("Comment"), BBStrings.GetString("Hint"), BBStrings.GetString("Try"), this, getBridgeTableCenter());
						mp2.ShowDialog();
						return false;
					}
				}
				// Taken before forcePlay, so it reflects the counts as they were when the card was
				// chosen.
				bool fromFirstHand = ts.CriticalTrick == ts.NumberOfTricks + 1 && ts.NumberOfPlaysToTrick > 1;
				// A refused card sends the turn back to the same hand controller with -1 and
				// reports failure.
				if (!ts.forcePlay(suit, rank, false)) {
					HandControllers[ts.CurrentPlayer].TimeToPlay(-1);
					return false;
				}
				if (fromFirstHand) {
					TableWindow.InfoView.SelectedIndex = 1;
					MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("CriticalPlay"), ts.DealComments, null, null, BBStrings.GetString("OK"), this, getBridgeTableCenter());
					mp.ShowDialog();
				}
				this.Dispatcher.BeginInvoke(new Action(() => playOutDeal()));
				return true;
			}
		}
		/// <summary>
		/// Guided bidding compares the call with the recorded call at the same position; for
		/// example, after three calls it is checked against the fourth recorded one. Calls past the
		/// end of the recorded auction are accepted freely.
		/// </summary>
		public override void makeCall(int call) {
			if (!gameData.ExtraHint) {
				base.makeCall(call);
			} else {
				if (ts.NumberOfCalls < ts.PPLCalls.Count()) {
					if (ts.PPLCalls.ElementAt(ts.NumberOfCalls) != call) {
						// The bidding box is reopened before the question shows, so the player can
						// bid again after closing it.
						timeToBid();
						MessagePopper mp2 = new MessagePopper(ecMessageTags.ASK_CALL_HINT, BBStrings.GetString("GuidedPlay"), BBStrings.GetString("NotRequiredCall"), BBStrings.GetString("Comment"), BBStrings.GetString("Hint"), BBStrings.GetString("Try"), this, getBridgeTableCenter());
						mp2.ShowDialog();
						return;
					}
				}
				base.makeCall(call);
				// These checks run after base.makeCall against whatever NumberOfCalls is then; at
				// most one footnote shows, the first index that matches.
				if (ts.dealRecord.Index_BidOne == ts.NumberOfCalls) {
					MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("GuidedPlay"), ts.dealRecord.FootNote_BidOne, null, null, BBStrings.GetString("OK"), null, getBridgeTableCenter());
					mp.ShowDialog();
				} else if (ts.dealRecord.Index_BidTwo == ts.NumberOfCalls) {
					MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("GuidedPlay"), ts.dealRecord.FootNote_BidTwo, null, null, BBStrings.GetString("OK"), null, getBridgeTableCenter());
					mp.ShowDialog();
				} else if (ts.dealRecord.Index_BidThree == ts.NumberOfCalls) {
					MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("GuidedPlay"), ts.dealRecord.FootNote_BidThree, null, null, BBStrings.GetString("OK"), null, getBridgeTableCenter());
					mp.ShowDialog();
				}
			}
		}
		override public void showComment() { showComment(true); }
		/// <summary>
		/// Any text containing "http" is handled as a link. The whole trimmed comment must parse as
		/// an absolute http or https URI to be opened, otherwise nothing is shown. Other comments
		/// go to a non-modal popper, and any exception is swallowed.
		/// </summary>
		override public void showComment(bool criticalplay) {
			try {
				if (ts.DealComments.Contains("http")) {
					// open url
					try {
						Uri uri;
						if (Uri.TryCreate(ts.DealComments.Trim(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
							System.Diagnostics.Process.Start(uri.AbsoluteUri);
					} catch (Exception) { }
					return;
				}
				TableWindow.InfoView.SelectedIndex = 1;
				MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("Comment"), ts.DealComments, null, null, BBStrings.GetString("OK"), this, getBridgeTableCenter());
				mp.Show();
			} catch(Exception) {
				return;
			}
		}
		/// <summary>
		/// Both hint questions share a handler: OK shows the deal comments modally, and Cancel asks
		/// for a hint.
		/// </summary>
		public override void MessageClosedWithOK(MessagePopper message) {
			switch (message.mid) {
				case ecMessageTags.ASK_PLAY_HINT:
				case ecMessageTags.ASK_CALL_HINT:
					TableWindow.InfoView.SelectedIndex = 1;
					MessagePopper mp = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("GuidedPlay"), ts.DealComments, null, null, BBStrings.GetString("OK"), this, getBridgeTableCenter());
					mp.ShowDialog();
					break;
				default:
					base.MessageClosedWithOK(message);
					break;
			}
		}
		public override void MessageClosedWithCancel(MessagePopper message) {
			switch (message.mid) {
				case ecMessageTags.ASK_PLAY_HINT:
				case ecMessageTags.ASK_CALL_HINT:
					showHint();
					break;
				default:
					base.MessageClosedWithCancel(message);
					break;
			}
		}
	}
}
