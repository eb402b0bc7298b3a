/*
 * Backs a create-table dialog. Boolean flags select the game type, the robot skill level and, for
 * the north, west and east seats, whether each is human, bot or buddy. Read-only properties turn
 * those flags into an eGameType, an ecRobotSkill and per-seat indexes. Each seat has three
 * commands that clear the other two flags of that seat before setting their own, so after any of
 * them runs exactly one flag of that seat is true. The game type and skill setters re-evaluate
 * OkCommand, which is enabled only while at least one game type flag and one skill flag are set.
 * Convention card and signaling agreement names fall back to the settings singleton until a value
 * is assigned here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using BridgeBaron.Commands;
using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.Models.TableInformationModels;
using BridgeBaron.Models.TableModels;
using BridgeBaron.Network;
using BridgeBaron.Network.DataTypes;
using BridgeBaron.Network.Managers;
using BridgeBaron.Network.MessageFactories;
using BridgeBaron.Tools;
using BridgeBaron.Types;
using BridgeBaron.Configuration;
using BridgeBaron.Enum;
using Sfs2X;
using Sfs2X.Entities.Data;

namespace BridgeBaron.ViewModels
{
	public class CreateTableViewModel : ViewModelBase
	{
		#region Constants

		private const string converntionCardsExt = ".bbp";
		/// <summary>
		/// GetSignalingVersions keeps only files ending in this suffix and uses its length (4) to
		/// cut it off each returned name.
		/// </summary>
		private const string signalingVersionsExt = ".bbs";
		private const string defaultConverntionCards = "SAYC - Basic";
		private const string defaultSignalingVersions = "Signaling version 1";
		
		#endregion

		/// <summary>
		/// Duplicate and intermediate start true, so a freshly built dialog already satisfies
		/// OkCommandCanExecute.
		/// </summary>
		private bool _isDuplicate = true;
		private bool _isRubber;
		private bool _isTournament;
		private bool _isPractice;
		private bool _isSlamDealsOnly;

		private bool _isIntermediate = true;

		private string _tableName;

		/// <summary>
		/// Every seat starts as human, which matches the index 0 that the per-seat index getters
		/// report.
		/// </summary>
		private bool _isNHuman = true;
		private bool _isNBot;
		private bool _isNBuddy;

		private bool _isWHuman = true;
		private bool _isWBot;
		private bool _isWBuddy;

		private bool _isEHuman = true;
		private bool _isEBot;
		private bool _isEBuddy;

		private bool _isBeginer;
		private bool _isAdvanced;
		private bool _isMaster;

		private bool _isDoubleDummy;

		/// <summary>
		/// Null means no value has been chosen for this table; the matching getters then return the
		/// value held by SettingsSingletonModel.
		/// </summary>
		private string _NSConventionCard = null;
		private string _EWConventionCard = null;
		private string _NSSignalingAgreement = null;
		private string _EWSignalingAgreement = null;

		private RelayCommand _okCommand;
		private ICommand _nHumanCommand;
		private ICommand _nBotCommand;
		private ICommand _nBuddyCommand;
		private ICommand _wHumanCommand;
		private ICommand _wBotCommand;
		private ICommand _wBuddyCommand;
		private ICommand _eHumanCommand;
		private ICommand _eBotCommand;
		private ICommand _eBuddyCommand;

		public CreateTableViewModel()
		{
			// OkCommand is built with OkCommandCanExecute, so any setter whose flag feeds that
			// check must call RaiseCanExecuteChanged on it.
			OkCommand = new RelayCommand(OkCommandExecute, OkCommandCanExecute);
			NHumanCommand = new RelayCommand(NHumanCommandExecute);
			NBotCommand = new RelayCommand(NBotCommandExecute);
			NBuddyCommand = new RelayCommand(NBuddyCommandExecute);

			WHumanCommand = new RelayCommand(WHumanCommandExecute);
			WBotCommand = new RelayCommand(WBotCommandExecute);
			WBuddyCommand = new RelayCommand(WBuddyCommandExecute);

			EHumanCommand = new RelayCommand(EHumanCommandExecute);
			EBotCommand = new RelayCommand(EBotCommandExecute);
			EBuddyCommand = new RelayCommand(EBuddyCommandExecute);
		}

		/// <summary>
		/// Clears the other two north flags before setting IsNHuman, so NPlayerIndex then reads 0.
		/// The west and east methods below follow the same clear-then-set order for their own
		/// seats.
		/// </summary>
		private void NHumanCommandExecute()
		{
			IsNBot = false;
			IsNBuddy = false;
			IsNHuman = true;
		}

		private void NBotCommandExecute()
		{
			IsNHuman = false;
			IsNBuddy = false;
			IsNBot = true;
		}

		private void NBuddyCommandExecute()
		{
			IsNBot = false;
			IsNHuman = false;
			IsNBuddy = true;
		}

		private void WHumanCommandExecute()
		{
			IsWBot = false;
			IsWBuddy = false;
			IsWHuman = true;
		}

		private void WBotCommandExecute()
		{
			IsWHuman = false;
			IsWBuddy = false;
			IsWBot = true;
		}

		private void WBuddyCommandExecute()
		{
			IsWBot = false;
			IsWHuman = false;
			IsWBuddy = true;
		}

		private void EHumanCommandExecute()
		{
			IsEBot = false;
			IsEBuddy = false;
			IsEHuman = true;
		}

		private void EBotCommandExecute()
		{
			IsEHuman = false;
			IsEBuddy = false;
			IsEBot = true;
		}

		private void EBuddyCommandExecute()
		{
			IsEBot = false;
			IsEHuman = false;
			IsEBuddy = true;
		}

		/// <summary>
		/// With the defaults (duplicate, intermediate) this returns true. Clearing IsDuplicate
		/// while rubber and tournament are both false makes isGameTypeValid false and disables OK.
		/// IsPractice, IsSlamDealsOnly and IsDoubleDummy play no part here.
		/// </summary>
		private bool OkCommandCanExecute()
		{
			var isGameTypeValid = IsRubber || IsDuplicate || IsTournament;
			var isSkillLevelValid = IsBeginer || IsIntermediate || IsAdvanced || IsMaster;
			return isGameTypeValid && isSkillLevelValid;
		}

		private void OkCommandExecute()
		{
		}

		/// <summary>
		/// Typed as RelayCommand rather than ICommand so the setters can call
		/// RaiseCanExecuteChanged on it.
		/// </summary>
		public RelayCommand OkCommand
		{
			get
			{
				return _okCommand;
			}
			private set
			{
				_okCommand = value;
			}
		}

		public ICommand NHumanCommand
		{
			get { return _nHumanCommand; }
			private set { _nHumanCommand = value; }
		}

		public ICommand NBotCommand
		{
			get { return _nBotCommand; }
			private set { _nBotCommand = value; }
		}

		public ICommand NBuddyCommand
		{
			get { return _nBuddyCommand; }
			private set { _nBuddyCommand = value; }
		}

		public ICommand WHumanCommand
		{
			get { return _wHumanCommand; }
			private set { _wHumanCommand = value; }
		}

		public ICommand WBotCommand
		{
			get { return _wBotCommand; }
			private set { _wBotCommand = value; }
		}

		public ICommand WBuddyCommand
		{
			get { return _wBuddyCommand; }
			private set { _wBuddyCommand = value; }
		}

		public ICommand EHumanCommand
		{
			get { return _eHumanCommand; }
			private set { _eHumanCommand = value; }
		}

		public ICommand EBotCommand
		{
			get { return _eBotCommand; }
			private set { _eBotCommand = value; }
		}

		public ICommand EBuddyCommand
		{
			get { return _eBuddyCommand; }
			private set { _eBuddyCommand = value; }
		}

		public bool IsDuplicate
		{
			get
			{
				return _isDuplicate;
			}
			set
			{
				// Returning on an unchanged value avoids redundant notifications and can-execute
				// re-queries; every setter below uses the same guard.
				if (_isDuplicate == value)
					return;
				_isDuplicate = value;
				// The game type feeds OkCommandCanExecute, so the button state is refreshed before
				// the property change is announced.
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsDuplicate");
			}
		}

		public bool IsRubber
		{
			get
			{
				return _isRubber;
			}
			set
			{
				if (_isRubber == value)
					return;
				_isRubber = value;
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsRubber");
			}
		}

		public bool IsTournament
		{
			get
			{
				return _isTournament;
			}
			set
			{
				if (_isTournament == value)
					return;
				_isTournament = value;
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsTournament");
			}
		}

		public bool IsPractice
		{
			get
			{
				return _isPractice;
			}
			set
			{
				// IsPractice is not part of the OK check, so unlike the game type setters this one
				// only notifies.
				if (_isPractice == value)
					return;
				_isPractice = value;
				NotifyPropertChanged("IsPractice");
			}
		}

		public bool IsSlamDealsOnly
		{
			get
			{
				return _isSlamDealsOnly;
			}
			set
			{
				if (_isSlamDealsOnly == value)
					return;
				_isSlamDealsOnly = value;
				NotifyPropertChanged("IsSlamDealsOnly");
			}
		}

		public string TableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				if (_tableName == value)
					return;
				_tableName = value;
				NotifyPropertChanged("TableName");
			}
		}

		public bool IsNHuman
		{
			get
			{
				return _isNHuman;
			}
			// The seat setters do not clear the other flags of their seat; only the seat commands
			// keep them exclusive. Setting two of them directly leaves two flags true, and the
			// index getter then picks the first one in its test order.
			set
			{
				if (_isNHuman == value)
					return;
				_isNHuman = value;
				NotifyPropertChanged("IsNHuman");
			}
		}

		public bool IsNBot
		{
			get
			{
				return _isNBot;
			}
			set
			{
				if (_isNBot == value)
					return;
				_isNBot = value;
				NotifyPropertChanged("IsNBot");
			}
		}

		public bool IsNBuddy
		{
			get
			{
				return _isNBuddy;
			}
			set
			{
				if (_isNBuddy == value)
					return;
				_isNBuddy = value;
				NotifyPropertChanged("IsNBuddy");
			}
		}

		public bool IsWHuman
		{
			get
			{
				return _isWHuman;
			}
			set
			{
				if (_isWHuman == value)
					return;
				_isWHuman = value;
				NotifyPropertChanged("IsWHuman");
			}
		}

		public bool IsWBot
		{
			get
			{
				return _isWBot;
			}
			set
			{
				if (_isWBot == value)
					return;
				_isWBot = value;
				NotifyPropertChanged("IsWBot");
			}
		}

		public bool IsWBuddy
		{
			get
			{
				return _isWBuddy;
			}
			set
			{
				if (_isWBuddy == value)
					return;
				_isWBuddy = value;
				NotifyPropertChanged("IsWBuddy");
			}
		}

		public bool IsEHuman
		{
			get
			{
				return _isEHuman;
			}
			set
			{
				if (_isEHuman == value)
					return;
				_isEHuman = value;
				NotifyPropertChanged("IsEHuman");
			}
		}

		public bool IsEBot
		{
			get
			{
				return _isEBot;
			}
			set
			{
				if (_isEBot == value)
					return;
				_isEBot = value;
				NotifyPropertChanged("IsEBot");
			}
		}

		public bool IsEBuddy
		{
			get
			{
				return _isEBuddy;
			}
			set
			{
				if (_isEBuddy == value)
					return;
				_isEBuddy = value;
				NotifyPropertChanged("IsEBuddy");
			}
		}

		public bool IsBeginer
		{
			get
			{
				return _isBeginer;
			}
			set
			{
				if (_isBeginer == value)
					return;
				_isBeginer = value;
				// Skill flags feed OkCommandCanExecute too, so each skill setter refreshes the OK
				// command.
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsBeginer");
			}
		}

		public bool IsIntermediate
		{
			get
			{
				return _isIntermediate;
			}
			set
			{
				if (_isIntermediate == value)
					return;
				_isIntermediate = value;
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsIntermediate");
			}
		}

		public bool IsAdvanced
		{
			get
			{
				return _isAdvanced;
			}
			set
			{
				if (_isAdvanced == value)
					return;
				_isAdvanced = value;
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsAdvanced");
			}
		}

		public bool IsMaster
		{
			get
			{
				return _isMaster;
			}
			set
			{
				if (_isMaster == value)
					return;
				_isMaster = value;
				OkCommand.RaiseCanExecuteChanged();
				NotifyPropertChanged("IsMaster");
			}
		}

		public bool IsDoubleDummy
		{
			get
			{
				return _isDoubleDummy;
			}
			set
			{
				if (_isDoubleDummy == value)
					return;
				_isDoubleDummy = value;
				NotifyPropertChanged("IsDoubleDummy");
			}
		}

		public eGameType GameType
		{
			get
			{
				// Flags are tested in the order duplicate, then rubber, then anything else. With
				// IsDuplicate and IsRubber both true the result is DUPLICATE. With no game flag
				// set the result is TOURNAMENTS even though IsTournament is false.
				if (IsDuplicate)
				{
					return eGameType.DUPLICATE;
				}
				if (IsRubber)
				{
					return eGameType.RUBBER;
				}
				else
					return eGameType.TOURNAMENTS;
			}
		}

		public ecRobotSkill SkillLevel
		{
			get
			{
				// Same first-match order, beginner to advanced. With none of the four set, the
				// result falls through to MASTER.
				if (IsBeginer)
				{
					return ecRobotSkill.BEGINNER;
				}
				if (IsIntermediate)
				{
					return ecRobotSkill.INTERMEDIATE;
				}
				if (IsAdvanced)
				{
					return ecRobotSkill.ADVANCED;
				}
				else
					return ecRobotSkill.MASTER;
			}
		}

		public int NPlayerIndex
		{
			get
			{
				// The result is 0 for human, 1 for bot and 2 for buddy, tested in that order, and
				// 0 when no flag is set. For example, after NBotCommand runs IsNHuman is false and
				// IsNBot is true, giving 1.
				if (IsNHuman)
				{
					return 0;
				}
				else if (IsNBot)
				{
					return 1;
				}
				else if (IsNBuddy)
				{
					return 2;
				}
				else
					return 0;
			}
		}

		public int WPlayerIndex
		{
			get
			{
				if (IsWHuman)
				{
					return 0;
				}
				else if (IsWBot)
				{
					return 1;
				}
				else if (IsWBuddy)
				{
					return 2;
				}
				else
					return 0;
			}
		}

		public int EPlayerIndex
		{
			get
			{
				if (IsEHuman)
				{
					return 0;
				}
				else if (IsEBot)
				{
					return 1;
				}
				else if (IsEBuddy)
				{
					return 2;
				}
				else
					return 0;
			}
		}

		public string NSConventionCard
		{
			get
			{
				// An assigned non-null value wins; assigning null restores the settings fallback.
				// The setter raises no property change, so a bound view does not learn of a new
				// value.
				if (_NSConventionCard == null)
					return SettingsSingletonModel.Instance.NSConventionCard;
				else
					return _NSConventionCard;
			}
			set { _NSConventionCard = value; }
		}

		public string EWConventionCard
		{
			get
			{
				if (_EWConventionCard == null)
					return SettingsSingletonModel.Instance.EWConventionCard;
				else
					return _EWConventionCard;
			}
			set { _EWConventionCard = value; }
		}

		public string NSSignalingAgreement
		{
			get
			{
				if (_NSSignalingAgreement == null)
					return SettingsSingletonModel.Instance.NSSignalingAgreement;
				else
					return _NSSignalingAgreement;
			}
			set { _NSSignalingAgreement = value; }
		}

		public string EWSignalingAgreement
		{
			get
			{
				if (_EWSignalingAgreement == null)
					return SettingsSingletonModel.Instance.EWSignalingAgreement;
				else
					return _EWSignalingAgreement;
			}
			set { _EWSignalingAgreement = value; }
		}

		public ObservableCollection<ConventionCard> AvailableConventionCards
		{
			// Returns whatever collection the settings model exposes; nothing is copied here.
			get { return SettingsSingletonModel.Instance.AvailableConventionCards; }
		}

		public ObservableCollection<SignalingCard> SignalVersions
		{
			get { return SettingsSingletonModel.Instance.AvailableSignalingCards; }
		}

		private List<string> GetSignalingVersions()
		{
			// A relative path, so it is resolved against the process's current directory.
			string directory = @"PairProfiles\";
			// Directory.GetFiles throws DirectoryNotFoundException if that folder does not exist.
			var files = Directory.GetFiles(directory);
			// GetFiles returns paths prefixed with the directory as given, so Substring skips that
			// 13-character prefix and drops the 4-character extension. For example,
			// "PairProfiles\Std.bbs" (length 20) gives Substring(13, 20 - 4 - 13 = 3), which is
			// "Std".
			return files.Where(file => file.EndsWith(signalingVersionsExt)).Select(file => file.Substring(directory.Length, file.Length - signalingVersionsExt.Length - directory.Length)).ToList();
		}

		protected override void Unsubscribe()
		{
		}
	}
}
