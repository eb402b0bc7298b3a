/*
 * Drives a login dialog holding the user name, password and remember-me choice. OK saves or clears
 * the stored credentials, then starts an attempt that runs NetworkCommunicator.StartCommunication
 * on a BackgroundWorker. The communicator's Connection event sends the login with the zone name
 * and OS version, and its Login or LoginError event ends the attempt. A non-null _backgroundWorker
 * marks an attempt in progress; connection failure, login and login error each clear it so OK can
 * try again. On success, LoginSuccess and the close action run on the UI dispatcher, and the close
 * action also disposes this view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BridgeBaron.Commands;
using BridgeBaron.Controllers;
using BridgeBaron.Models;
using BridgeBaron.Network;
using BridgeBaron.Network.DataTypes;
using BridgeBaron.Types;
using BridgeBaron.Configuration;

namespace BridgeBaron.ViewModels
{
	public class LoginViewModel : ViewModelBase
	{
		private const string ZoneName = "SocialBridgeTables";

		#region Private fields

		private string _osName;
		private BackgroundWorker _backgroundWorker;
		private readonly Action _closeAction;
		private bool _isValidationMessageVisible;
		private string _validationMessage;
		private bool _rememberMe;

		private readonly RelayCommand _okCommand;
		private readonly RelayCommand _cancelCommand;
		private readonly RelayCommand _createNewAccountCommand;
		private readonly RelayCommand _forgotPasswordCommand;
		#endregion

		#region Public properties

		public string UserName
		{
			get { return _userName; }
			set
			{
				if (value != _userName)
				{
					_userName = value;
					NotifyPropertChanged("UserName");
				}
			}
		}

		public bool IsValidationMessageVisible
		{
			get { return _isValidationMessageVisible; }
			set
			{
				if (value != _isValidationMessageVisible)
				{
					_isValidationMessageVisible = value;
					NotifyPropertChanged("IsValidationMessageVisible");
				}
			}
		}

		public string ValidationMessage
		{
			get { return _validationMessage; }
			set
			{
				if (value != _validationMessage)
				{
					_validationMessage = value;
					NotifyPropertChanged("ValidationMessage");
				}
			}
		}

		public string Password
		{
			get { return _password; }
			set
			{
				if (value != _password)
				{
					_password = value;
					NotifyPropertChanged("Password");
				}
			}
		}

		public bool RememberMe
		{
			get { return _rememberMe; }
			set
			{
				if (value != _rememberMe)
				{
					_rememberMe = value;
					NotifyPropertChanged("RememberMe");
				}
			}
		}

		public RelayCommand OkCommand
		{
			get { return _okCommand; }
		}

		public RelayCommand CancelCommand
		{
			get { return _cancelCommand; }
		}

		public RelayCommand CreateNewAccountCommand
		{
			get { return _createNewAccountCommand; }
		}

		public RelayCommand ForgotPasswordCommand
		{
			get { return _forgotPasswordCommand; }
		}

		public event Action LoginSuccess;

		#endregion
		private string _userName = "";

		private string _password = "";

		public LoginViewModel(Action closeAction)
		{
			// Combining the delegates makes _closeAction run the caller's action and then Dispose;
			// if closeAction is null, only Dispose remains.
			_closeAction = closeAction + Dispose;
			_okCommand = new RelayCommand(OkCommandExecute);
			_createNewAccountCommand = new RelayCommand(CreateNewAccountCommandExecute);
			_forgotPasswordCommand = new RelayCommand(ForgotPasswordCommandExecute);
			_cancelCommand = new RelayCommand(CancelCommandExecute);
			Subscribe();
		}

		private void CancelCommandExecute()
		{
		}

		private void CreateNewAccountCommandExecute()
		{
			// Opens the account registration page in the web view, with the current language
			// setting appended to the query string.
			WebViewController.Instance.loadURL(new Uri("http://webservice.example/index.php?route=account/register&short=true&language="
										  + SettingsSingletonModel.Instance.Language));
		}

		private void ForgotPasswordCommandExecute()
		{
			WebViewController.Instance.loadURL(new Uri("http://webservice.example/index.php?route=account/forgotten&language=" + SettingsSingletonModel.Instance.Language));
		}

		private void OkCommandExecute()
		{
			IsValidationMessageVisible = false;

			SaveCredentials();

			// While an earlier attempt still holds a worker, no new attempt starts, although the
			// credentials above have already been saved.
			if (_backgroundWorker == null)
			{
				LoginMethod();
			}
		}

		private void SaveCredentials()
		{
			if (RememberMe)
			{
				UserCredentials.SaveCredentials(UserName, Password);
			}
			else
			{
				SettingsSingletonModel.Instance.SavedPassword = string.Empty;
				SettingsSingletonModel.Instance.SavedUser = string.Empty;
				SettingsSingletonModel.Instance.RememberMe = false;
			}
		}

		private byte[] GetByteArrayFromString(string str)
		{
			// Splits on underscores and parses each part as a byte, so "1_2_255" gives {1, 2,
			// 255}. An empty part or a value above 255 makes byte.Parse throw.
			var strings = str.Split('_');
			return strings.Select(byte.Parse).ToArray();
		}

		#region Public methods

		public bool CheckSavedUser()
		{
			var isSaved = SettingsSingletonModel.Instance.RememberMe;
			if (isSaved)
			{
				UserName = SettingsSingletonModel.Instance.SavedUser;
				// If decryption throws, the method returns false, but the user name already copied
				// from settings stays in UserName.
				try
				{
					Password = UserCredentials.DecryptPass();
					RememberMe = true;
				}
				catch (Exception)
				{
					isSaved = false;
				}
			}
			return isSaved;
		}

		protected virtual void LoginMethod()
		{
			// The worker only starts communication off the calling thread; the outcome arrives
			// later through the communicator's events, not through worker completion.
			_backgroundWorker = new BackgroundWorker
			{
				WorkerSupportsCancellation = true
			};
			_backgroundWorker.DoWork += BackgroundWorkerDoWork;
			_backgroundWorker.RunWorkerAsync();
		}

		private void OnConnection(ConnectionResponse response)
		{
			// A failed connection only releases the worker, so the user can press OK again.
			if (!response.Success)
			{
				CleanupBackgroundWorker();
				return;
			}
			// Fills _osName before SendLogin reads it.
			GetDeviceInformation();
			if (UserName != null && Password != null)
			{
				NetworkCommunicator.Instance.SendLogin(UserName, Password, ZoneName, _osName);
			}
		}

		private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			NetworkCommunicator.Instance.StartCommunication(false);
		}

		private void OnLogin(LoginResponse response)
		{
			CleanupBackgroundWorker();
			
			IsValidationMessageVisible = false;

			// BeginInvoke queues the success handlers on the WPF application dispatcher, so they
			// run on the UI thread.
			System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				if (LoginSuccess != null)
				{
					LoginSuccess();
				}
				_closeAction();
			}));
		}

		private void CleanupBackgroundWorker()
		{
			if (_backgroundWorker == null)
				return;

			// Detaching the handler and dropping the reference lets OkCommandExecute build a fresh
			// worker on the next attempt.
			_backgroundWorker.DoWork -= BackgroundWorkerDoWork;
			_backgroundWorker = null;
		}

		private void OnLoginError(Network.DataTypes.Error error)
		{
			CleanupBackgroundWorker();

			ValidationMessage = error.Message;
			IsValidationMessageVisible = true;
		}

		public void GetDeviceInformation()
		{
			_osName = Environment.OSVersion.Version.ToString();
		}
		#endregion

		#region Private methods

		private void Subscribe()
		{
			NetworkCommunicator.Instance.Connection += OnConnection;
			NetworkCommunicator.Instance.Login += OnLogin;
			NetworkCommunicator.Instance.LoginError += OnLoginError;
		}

		/// <summary>
		/// This must mirror Subscribe exactly: a handler left attached keeps this instance
		/// reachable from the communicator singleton and still reacts to later connections and
		/// logins.
		/// </summary>
		protected override void Unsubscribe()
		{
			NetworkCommunicator.Instance.Connection -= OnConnection;
			NetworkCommunicator.Instance.Login -= OnLogin;
			NetworkCommunicator.Instance.LoginError -= OnLoginError;
		}

		#endregion
	}
}
