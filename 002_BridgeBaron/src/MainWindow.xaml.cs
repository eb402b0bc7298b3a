/*
 * Main menu window: the constructor loads the settings singleton, starts the embedded web core,
 * then fills the computer ID, language and build labels. Most menu buttons replace
 * GameManager.gameData with a fresh GameData, set one mode flag and open a BridgeTableWindow owned
 * by this window. Each of them does nothing while isShowBridgeTable reports an open non-web owned
 * window. In demo mode most of them first show a MessagePopper that can cancel the launch.
 * Activation runs on a one-second timer thread against a web service, and its results are
 * marshalled back through the Dispatcher, ending with a tournament subscription check.
 */
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using BridgeBaron.Controllers;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Properties;
using BridgeBaron.Types;
using BridgeBaron.ViewModels;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Awesomium.Core;
using Awesomium.Windows.Controls;

namespace BridgeBaron
{
	public partial class MainWindow : Window, iMessagePopper
	{
		/// <summary>
		/// The language-change notices are literal text in each language, not BBStrings lookups;
		/// MyLanguage's setter shows the one for the newly chosen language.
		/// </summary>
		private const string ENG_Message = "Changing the language will cause Bridge Baron to close. Please start it again for the change to apply.";
		private const string DEU_Message = "Das Ändern der Sprache führt zum Schließen von Bridge Baron. Starten Sie das Programm erneut, damit die Veränderung aktiviert wird.";
		private const string FRA_Message = "Changer la langue fera se fermer Bridge baron. Redémarrer pour que la modification prenne effet.";

		/// <summary>
		/// Created by Button_Click; the field keeps the one-shot timer referenced until
		/// checkActivation has fired.
		/// </summary>
		protected System.Threading.Timer Timer_delayedActivate;

		/// <summary>
		/// Initializes a new instance of the <see cref="MainWindow"/> class.
		/// </summary>
		public MainWindow()
		{
			// Load the Settings (They are loaded when the singleton is instantiated, but not at any specific time between now and then.)
			SettingsSingletonModel SSM = SettingsSingletonModel.Instance;

			// A failure while setting up the web core is only written to the console, so the
			// window still opens.
			try
			{
				var Config = WebConfig.Default;
				Config.HomeURL = new Uri("https://webservice.vendor.example");
				Config.ReduceMemoryUsageOnNavigation = true;
				Config.LogLevel = LogLevel.None;

				// This runs before InitializeComponent, so the core is configured before any web
				// controls declared in the window's markup are created.
				WebCore.Initialize(Config);
			}
			catch (Exception exWeb)
			{
				Console.WriteLine(exWeb);
			}

			this.InitializeComponent();
			// The same ComputerID value is sent as the HFID query parameter in every activation
			// and subscription request below.
			ComputerIDLabel.Content = ComputerID.StringValue();

			// With the DataContext set to this window, the combo box's bindings can reach window
			// members such as MyLanguage.
			ComboBox_Language.DataContext = this;
			// The assembly version is substituted into the localized "build" format string.
			Label_version.Content = String.Format(BBStrings.GetString("build"), Assembly.GetExecutingAssembly().GetName().Version);
		}

		private void MainWindowClosed(object sender, EventArgs e)
		{
			// The whole process ends when the main window closes, so owned windows and pending
			// timer callbacks cannot keep it running.
			Environment.Exit(Environment.ExitCode);
		}

		/// <summary>
		/// Launches the table window. 
		/// If creating the table window throws, the error message will be shown in a popup.
		/// </summary>
		/// <param name="sender">Object which sent the event</param>
		/// <param name="e">Event Argument</param>
		private void NewBridgeTableWindow(Object sender, RoutedEventArgs e)
		{
			// A table or dialog window is already owned, so this click is ignored; WebViewWindows
			// do not count.
			if (isShowBridgeTable)
			{
				return;
			}
			try
			{
				// A new GameData replaces the shared one before the table window is created. The
				// other menu launches also pass true; LoadDeal passes false.
				GameManager.gameData = new GameData(true);
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				// Show is non-modal, so the menu stays usable, while isShowBridgeTable blocks
				// further launches until this window closes.
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		private void NewLoginWindow(Object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable)
			{
				return;
			}
			try
			{
				var dw = new LoginView
				{
					Owner = this,
				};
				// The login view is modal and blocks the menu until it is closed.
				dw.ShowDialog();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		/// <summary>
		/// Launches the dealgenerator window. 
		/// If creating dealgenerator throws, the error message will be shown in a popup.
		/// </summary>
		/// <param name="sender">Object which sent the event</param>
		/// <param name="e">Event Argument</param>
		private void Button_DealGenerator_Click(Object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable) return;

			// In demo mode the popper decides: a true dialog result cancels the launch, and any
			// other result continues to the table.
			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoGenerated"), BBStrings.GetString("Activate"), BBStrings.GetString("Purchase"), BBStrings.GetString("OK"), this);
				bool? result = popper.ShowDialog(); if ((bool)result) return;
			}

			try
			{
				GameManager.gameData = new GameData(true);
				// Only the DealGeneratorMode flag separates this from the plain table launch.
				GameManager.gameData.DealGeneratorMode = true;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		/// <summary>
		/// Method that is called when the ConventionPractice button is pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button_ConventionPractice_Click(Object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable) return;

			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoGenerated"), BBStrings.GetString("Activate"), BBStrings.GetString("Purchase"), BBStrings.GetString("OK"), this);
				bool? result = popper.ShowDialog(); if((bool)result) return;
			}

			try
			{
				GameManager.gameData = new GameData(true);
				// Convention practice is a plain table launch with ConventionPracticeMode set.
				GameManager.gameData.ConventionPracticeMode = true;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}


		/// <summary>
		/// Launches the settings window. 
		/// If creating the settings window throws, the error message will be shown in a popup.
		/// </summary>
		/// <param name="sender">Object which sent the event</param>
		/// <param name="e">Event Argument</param>
		private void Button_Settings_Click(Object sender, RoutedEventArgs e)
		{

			if (isShowBridgeTable)
			{
				return;
			}
			try
			{
				var dw = new SettingsWindow
				{
					Owner = this,
					DataContext = new SettingsViewModel(),
				};
				// Each opening gets a new SettingsViewModel, so nothing carries over from a
				// previous opening except what the model reads from settings.
				dw.ShowDialog();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}


		/// <summary>
		/// Internals the show tournaments window.
		/// </summary>
		private void Button_Tournaments_Click(object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable) return;

			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoTournaments"), BBStrings.GetString("Activate"), BBStrings.GetString("Purchase"), BBStrings.GetString("OK"), this);
				bool? result = popper.ShowDialog(); if ((bool)result) return;
			}

			try
			{
				GameManager.gameData = new GameData(true);
				// Tournaments set both the mode flag and the TOURNAMENTS game type.
				GameManager.gameData.TournamentsMode = true;
				GameManager.gameData.gameType = eGameType.TOURNAMENTS;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		/// <summary>
		/// Internals the show challenges window.
		/// </summary>
		private void Button_Challenges_Click(object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable) return;

			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoChallenge"), BBStrings.GetString("Activate"), BBStrings.GetString("Purchase"), BBStrings.GetString("OK"), this);
				bool? result = popper.ShowDialog(); if ((bool)result) return;
			}

			try
			{
				GameManager.gameData = new GameData(true);
				GameManager.gameData.ChallengesMode = true;
				// Challenges also switch on ExtraHint, which the other launches leave untouched.
				GameManager.gameData.ExtraHint = true;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		#region LIBRARY

		/// <summary>
		/// Method that is called when the MyDeals button is pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button_MyDeals_Click(Object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable) return;

			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoLibrary"), BBStrings.GetString("Activate"), BBStrings.GetString("Purchase"), BBStrings.GetString("OK"), this);
				bool? result = popper.ShowDialog(); if ((bool)result) return;
			}

			try
			{
				GameManager.gameData = new GameData(true);
				GameManager.gameData.LibraryMode = true;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		/// <summary>
		/// Method that is called when the LoadDeal button is pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button_LoadDeal_Click(object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable)
			{
				return;
			}

			try
			{
				// Loading a deal skips the demo check, passes false and takes the deal number from
				// the stored ShortDealNumber setting.
				GameManager.gameData = new GameData(false);
				GameManager.gameData.dealnumber = Settings.Default.ShortDealNumber;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		#endregion

		#region WebController Functions

		/// <summary>
		/// Performs click functionality for the Advertisement
		/// Checks if URL is a special URL starting with 'bridgebaron://',
		/// otherwise loads the TargetURL value
		/// </summary>
		/// <param name="sender">This Object</param>
		/// <param name="e">Event Args</param>
		private void WebControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The cast assumes this handler is attached only to WebControls.
			WebControl _sender = (WebControl)sender;

			// Only clicks over a link with a real target are routed. Every path sets e.Handled, so
			// a left click never navigates the banner control itself.
			if (_sender.HasTargetURL && _sender.TargetURL.AbsoluteUri != "about:blank")
			{

				Uri url = _sender.TargetURL;

				if (url.Scheme.ToLower() == "bridgebaron")
				{

					if (url.DnsSafeHost == "localhtml")
					{
						WebViewController.Instance.loadURL(FileHelper.getHTMLFile(url.LocalPath));
					}
					e.Handled = true;
					return;
				}
				else
				{
					// External links open through WebViewController instead of inside the banner.
					WebViewController.Instance.loadURL(url);
					e.Handled = true;
				}
			}
			e.Handled = true;
		}


		#endregion

		private bool isShowBridgeTable
		{
			get
			{
				// True when one of the first two owned windows is not a WebViewWindow. Owned
				// [WebViewWindow, BridgeTableWindow] gives true, owned [WebViewWindow] gives
				// false, and owned windows beyond index 1 are never examined.
				return OwnedWindows.Count > 0 && !(OwnedWindows[0] is WebViewWindow) ||
					OwnedWindows.Count > 1 && !(OwnedWindows[1] is WebViewWindow);
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// One-shot timer: the callback fires after 1000 ms, and a period of -1 turns off
			// repeats. checkActivation then runs on a thread-pool thread, not the UI thread.
			Timer_delayedActivate = new System.Threading.Timer(new TimerCallback(checkActivation), null, 1000, -1);
		}

		public void checkActivation(object stateInfo)
		{
			try
			{
				WebClient wc = new WebClient();
				// The reply is compared only with "1" and "0"; any other text, or a failed
				// request, falls through to the end.
				string response = wc.DownloadString("https://webservice.vendor.example/web/active_check.php?appgroupID=" + 11 + "&HFID=" + ComputerID.StringValue());

				if (response == "1")
				{
					// These calls touch settings and web views, so they are queued onto the UI
					// thread with Dispatcher.BeginInvoke.
					this.Dispatcher.BeginInvoke(new Action(() => activate(true)));
					this.Dispatcher.BeginInvoke(new Action(() => checkTournamentSubscription()));
					return;
				}
				else if (response == "0")
				{
					this.Dispatcher.BeginInvoke(new Action(() => showActivationWindow()));
					this.Dispatcher.BeginInvoke(new Action(() => checkTournamentSubscription()));
					return;
				}
			}
			catch (Exception)
			{
				// After a failed request only activateOnError is queued; the tournament check
				// still follows after the catch.
				this.Dispatcher.BeginInvoke(new Action(() => activateOnError(false)));
			}
			// Reached for any reply other than "1" or "0" and after an exception; the earlier
			// returns keep the subscription check from being queued twice.
			this.Dispatcher.BeginInvoke(new Action(() => checkTournamentSubscription()));
		}

		public void activate(bool active)
		{
			// A LastDate of "new" clears demo mode whether or not the check succeeded.
			if (SettingsSingletonModel.Instance.LastDate == "new") SettingsSingletonModel.Instance.DemoMode = false;
			if (active)
			{
				SettingsSingletonModel.Instance.DemoMode = false;
				// A confirmed activation also leaves demo mode and records the time through
				// UserCredentials.
				UserCredentials.SaveTime();
			}
		}

		public void activateOnError(bool active)
		{
			// After a network failure the "new" LastDate case is the only way out of demo mode;
			// otherwise the current mode is kept.
			if (SettingsSingletonModel.Instance.LastDate == "new") SettingsSingletonModel.Instance.DemoMode = false;
		}

		public void showActivationWindow()
		{
			// Clearing LastDate means later activate or activateOnError calls no longer match
			// "new". Demo mode is then forced on and the activation page is loaded.
			SettingsSingletonModel.Instance.LastDate = null;
			SettingsSingletonModel.Instance.DemoMode = true;

			WebViewController.Instance.loadURL(new Uri("http://webservice.vendor.example/index.php?route=account/activation_login&appgroupID=" + 11 + "&HFID=" + ComputerID.StringValue() + "&language=" + SettingsSingletonModel.Instance.Language + "&tracking=" + BridgeBaron.Properties.Settings.Default.AffiliateID));
		}

		/// <summary>
		/// Reached through the Dispatcher from checkActivation, so this download runs on the UI
		/// thread.
		/// </summary>
		public void checkTournamentSubscription()
		{
			try
			{
				WebClient wc = new WebClient();
				string response = wc.DownloadString("https://webservice.vendor.example/web/active_tournament_check.php?appgroupID=" + 11 + "&HFID=" + ComputerID.StringValue());
				// A reply of "0" means no subscription: the expiry is reset to "0" and the extra
				// tournament data folder is removed. Any other reply is stored as the expiration
				// value, and all errors are ignored.
				if (response == "0")
				{
					SettingsSingletonModel.Instance.TExpirationDate = "0";
					if (System.IO.Directory.Exists(FileHelper.ExtraTournamentData)) System.IO.Directory.Delete(FileHelper.ExtraTournamentData);
				}
				else
				{
					UserCredentials.SaveTSubscriptionExpirationTime(response);
				}
			}
			catch (Exception)
			{
			}
		}

		#region Language

		// combobox stuff //
		public int MyLanguage
		{
			get
			{
				// Stored code to combo index: ENG gives 0, DEU 1, FRA 2, and any unknown code
				// reads as 0.
				if (SettingsSingletonModel.Instance.Language == "ENG") return 0;
				else if (SettingsSingletonModel.Instance.Language == "DEU") return 1;
				else if (SettingsSingletonModel.Instance.Language == "FRA") return 2;
				else return 0;
			}
			set
			{
				// Index 1 selects DEU and 2 selects FRA; every other value, including 0, falls to
				// ENG. Each case saves the code, shows the modal notice and closes the window only
				// after the notice is dismissed.
				switch (value)
				{
					case 1:
						SettingsSingletonModel.Instance.Language = "DEU";
						MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, "", DEU_Message, null, null, BridgeBaron.Types.BBStrings.GetString("OK"), this);
						popper.ShowDialog();
						this.Close();
						break;
					case 2:
						SettingsSingletonModel.Instance.Language = "FRA";
						popper = new MessagePopper(ecMessageTags.NO_TAG, "", FRA_Message, null, null, BridgeBaron.Types.BBStrings.GetString("OK"), this);
						popper.ShowDialog();
						this.Close();
						break;
					default:
						SettingsSingletonModel.Instance.Language = "ENG";
						popper = new MessagePopper(ecMessageTags.NO_TAG, "", ENG_Message, null, null, BridgeBaron.Types.BBStrings.GetString("OK"), this);
						popper.ShowDialog();
						this.Close();
						break;
				}
			}
		}

		#endregion


		// Some music

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The greeting plays only when AnnounceGreetings is on, and a playback failure never
			// stops the window from loading.
			if (SettingsSingletonModel.Instance.AnnounceGreetings)
			{
				try
				{
					WMPlayer.playFile(FileHelper.getWelcomeSoundFile());
				}
				catch (Exception) { /* Whatever goes wrong, don't interrupt the program because of this!!*/ }
			}
		}


		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (SettingsSingletonModel.Instance.AnnounceGreetings)
			{
				try
				{
					// GameData.LongRandom with bounds 0 and 2 picks the index of the leave sound
					// to play.
					int rate = (int)GameData.LongRandom(0, 2, new Random());
					WMPlayer.playFile(FileHelper.getLeaveSoundFile(rate));
				}
				catch (Exception) { /* Whatever goes wrong, don't interrupt the program because of this!!*/ }
			}
		}

		private void Button_BridgeMatch_Click(object sender, RoutedEventArgs e)
		{
			if (isShowBridgeTable) return;

			if (SettingsSingletonModel.Instance.DemoMode)
			{
				MessagePopper popper = new MessagePopper(ecMessageTags.NO_TAG, BBStrings.GetString("DEMO"), BBStrings.GetString("DemoMatch"), BBStrings.GetString("Activate"), BBStrings.GetString("Purchase"), BBStrings.GetString("OK"), this);
				bool? result = popper.ShowDialog(); if ((bool)result) return;
			}

			try
			{
				GameManager.gameData = new GameData(true);
				// Matches set both the mode flag and the MATCH game type.
				GameManager.gameData.BridgeMatchMode = true;
				GameManager.gameData.gameType = eGameType.MATCH;
				var dw = new BridgeTableWindow
				{
					Owner = this,
				};
				dw.Show();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
		}

		private void WebControl_DocumentReady(object sender, UrlEventArgs e)
		{
		}

		/// <summary>
		/// Callback for the demo poppers, which are created with this window as their last
		/// argument. OK opens the activation login page with the computer ID, language and
		/// affiliate ID.
		/// </summary>
		public virtual void MessageClosedWithOK(MessagePopper message)
		{
			WebViewController.Instance.loadURL(new Uri("http://webservice.vendor.example/index.php?route=account/activation_login&appgroupID="
				+ 11 + "&HFID=" + ComputerID.StringValue() + "&language=" + SettingsSingletonModel.Instance.Language + "&tracking=" + Settings.Default.AffiliateID));
		}

		public virtual void MessageClosedWithCancel(MessagePopper message)
		{
			// Cancel opens the purchase page. An AffiliateID of "0" gets the plain service page,
			// and any other ID is passed as the tracking parameter.
			if (Settings.Default.AffiliateID == "0")
				WebViewController.Instance.loadURL(new Uri("http://webservice.vendor.example"));
			else
				WebViewController.Instance.loadURL(new Uri("http://www.vendor.example/BridgeBaron?tracking=" + Settings.Default.AffiliateID));
		}

		private void Button_INFO_Click(object sender, RoutedEventArgs e)
		{
			// The About dialog is modal and is shown even while a table window is open.
			var abw = new AboutProduct
			{
				Owner = this,
			};
			abw.ShowDialog();
		}

		private void Button_Lessons_Click(object sender, RoutedEventArgs e)
		{
			// Lessons also skip the isShowBridgeTable guard.
			try
			{
				var fcw = new FlowChartWindow
				{
					Owner = this,
				};
				fcw.ShowDialog();
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message);
			}
			// The flowchart windows made a GameManager without a game; a table must get its own.
			if (GameManager.gameData == null) GameManager.Instance.Dispose();
		}

		private void WebControl_right_Initialized(object sender, EventArgs e)
		{
			// The banner source is set once the control is initialized; Label_MouseDown can later
			// switch it to the test banner.
			WebControl_right.Source = new Uri("http://webservice.vendor.example/web/bb25banner.php");
		}

		/// <summary>
		/// Method that is called when the Help button is pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button_Help_Click(object sender, RoutedEventArgs e)
		{
			// Help opens the local GettingStarted page through the same web view as the other
			// links.
			WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("GettingStarted.html")));
		}


		/// <summary>
		/// Shows a different banner to test new advertisement
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Label_MouseDown(object sender, MouseButtonEventArgs e)
		{
			WebControl_right.Source = new Uri("http://webservice.vendor.example/web/bb25testbanner.php");
		}
	}

}
