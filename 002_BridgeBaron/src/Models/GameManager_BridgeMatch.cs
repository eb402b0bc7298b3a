/*
 * Runs a bridge match as a fixed run of deals that gameData steps through. It loads each deal into
 * the engine by number and keeps the match's board record in step when deals end or restart. When
 * no deals remain, it offers to save the match or to exit it. The answer comes back through
 * MessageClosedWithOK or MessageClosedWithCancel, keyed by the popper's tag. Rotation and session
 * resets do nothing here, and dealer and best hand always come from settings.
 */
using System;
using System.Windows;

using BridgeBaron.Helpers;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.ViewModels;
using BridgeBaron.Types;

using BridgeBaronEngine;
using Awesomium.Windows.Controls;

namespace BridgeBaron.Models {
	public class GameManager_BridgeMatch : GameManager {
		public override void Dispose() {
			base.Dispose();
		}
		public GameManager_BridgeMatch() {
			try {
			} catch (Exception e) { MessageBox.Show("GameManager_Tournament() : " + e.Message); }
		}
		/// <summary>
		/// Moves gameData on to its next deal unless the position is below -1; any exception from
		/// nextDeal is caught and ignored.
		/// </summary>
		public override void loadDeal() {
			if (gameData.dealNumbersPosition < -1) {
			} else {
				try {
					gameData.nextDeal();
				} catch (Exception) { }
			}
		}
		/// <summary>
		/// The short deal number returned by the engine is stored in both gameData and settings, so
		/// the two agree on which deal is loaded.
		/// </summary>
		protected override void LoadDealNumber(int value, string lvalue) {
			SuitOrder = 3;
			int sdn = ts.loadDeal(value, lvalue, 0, 4, (int)gameData.dealSourceType, SettingsSingletonModel.Instance.ComputerCanClaim);
			gameData.dealnumber = sdn;
			SettingsSingletonModel.Instance.ShortDealNumber = sdn;
			refreshHands();
			// BeginInvoke queues the reset of the hand evaluation (with null data) on that
			// control's dispatcher, so it runs after this method returns rather than inline.
			TableWindow.HandEvaluation.Dispatcher.BeginInvoke(new Action(() => TableWindow.HandEvaluation.updateData(null)));
			TableWindow.InfoView.SelectedIndex = 0;
		}
		public override void startGame(bool nextdeal) {
			try {
				// A next deal starts only once the current one has ended (STATE_NO_DEAL) and the
				// match still has deals. A passed-out auction ends at once, before the human
				// accepts it: moving on then records the board first. A restart of a board that
				// is recorded first removes it from the match. Any failure falls back to the deal
				// picker.
				bool ended = ts.InternalState == (int)InternalStateMachine.STATE_NO_DEAL && !ts.IsDealUninitialized;
				// True once the current board has been counted: for example, position 2 with
				// playedBoards 3 means this board is already in the match record.
				bool recorded = gameData.BridgeMatch.CurrentPlayer.playedBoards > gameData.dealNumbersPosition;
				if (nextdeal && ts.InternalState != (int)InternalStateMachine.STATE_NO_DEAL) return;
				// Recording happens before the HasMoreDeals check, so the last board of the match
				// is still recorded even though no deal follows it.
				if (nextdeal && ended && !recorded) endOfDeal();
				if (nextdeal && !gameData.HasMoreDeals) return;
				if (!nextdeal && ended && recorded)
					gameData.BridgeMatch.removeLastBoard();
				base.startGame(nextdeal);
			} catch(Exception) {
				pickNewDeal();
			}
		}
		/// <summary>
		/// With no deals left and the picker not yet shown, the save question is asked only when no
		/// deal is in progress. Otherwise it asks about exiting without saving and returns, leaving
		/// the table up until that dialog's Cancel path hides it.
		/// </summary>
		public override void pickNewDeal() {
			if (!gameData.HasMoreDeals && TableWindow.Viewbox_CenterMisc.Visibility != Visibility.Visible) {
				MessagePopper mp;
				if (ts.InternalState == (int)InternalStateMachine.STATE_NO_DEAL) {
					mp = new MessagePopper(ecMessageTags.SAVE_MATCH, BBStrings.GetString("BridgeMatch"), BBStrings.GetString("BridgeMatchSave"), BBStrings.GetString("YES"), BBStrings.GetString("NO"), null, this, getBridgeTableCenter(), BBStrings.GetString("YourName"), SettingsSingletonModel.Instance.SavedUser);
					mp.ShowDialog();
				} else {
					mp = new MessagePopper(ecMessageTags.EXIT_MATCH, BBStrings.GetString("BridgeMatch"), BBStrings.GetString("BridgeMatchNoSave"), BBStrings.GetString("NO"), BBStrings.GetString("YES"), null, this, getBridgeTableCenter());
					mp.ShowDialog();
					return;
				}
			}
			// This is reached when deals remain, or after the modal save dialog closes.
			// The computer's pending call or card is dropped, so the hidden deal does not play on.
			cancelPending();
			if (BiddingBoxWindow != null) BiddingBoxWindow.Visibility = Visibility.Collapsed;
			bridgeTable.Visibility = Visibility.Hidden;
			TableWindow.Viewbox_CenterMisc.Visibility = Visibility.Visible;
			TableWindow.BottomBar.Visibility = Visibility.Collapsed;
		}
		/// <summary>
		/// SAVE_MATCH stores the match under the name typed into the popper; EXIT_MATCH does
		/// nothing, so the current deal stays on the table.
		/// </summary>
		public override void MessageClosedWithOK(MessagePopper message) {
			switch (message.mid) {
				case ecMessageTags.SAVE_MATCH:
					gameData.BridgeMatch.SaveMatch(message.StringResult.Text);
					break;
				case ecMessageTags.EXIT_MATCH:
					break;
				default:
					base.MessageClosedWithOK(message);
					break;
			}
		}
		/// <summary>
		/// Declining to save discards the pending save and reloads the score frame with null. For
		/// EXIT_MATCH, Cancel performs the same hiding steps as the end of pickNewDeal.
		/// </summary>
		public override void MessageClosedWithCancel(MessagePopper message) {
			switch (message.mid) {
				case ecMessageTags.SAVE_MATCH:
					gameData.BridgeMatch.CancelSaveMatch();
					((iExtraFrame)TableWindow.ScoreFrame.Content).LoadScore(null);
					break;
				case ecMessageTags.EXIT_MATCH:
					cancelPending();
					if (BiddingBoxWindow != null) BiddingBoxWindow.Visibility = Visibility.Collapsed;
					bridgeTable.Visibility = Visibility.Hidden;
					TableWindow.Viewbox_CenterMisc.Visibility = Visibility.Visible;
					TableWindow.BottomBar.Visibility = Visibility.Collapsed;
					break;
				default:
					base.MessageClosedWithCancel(message);
					break;
			}
		}
		override public void ForceRotation(int degree) { }
		override public void resetSession(TournamentSession tsession) { }
		override public void resetAllSessions(TournamentBundle tb) { }
		/// <summary>
		/// The setter ignores its value, so assignments never change what the getter returns.
		/// </summary>
		public override int WhoHasBestHand {
			get { return SettingsSingletonModel.Instance.WhoHasBestHand; }
			set { }
		}
		public override int WhoIsDealer {
			get { return SettingsSingletonModel.Instance.WhoIsDealer; }
			set { }
		}
	}
}
