/*
 * Binds the settings screen to the shared SettingsSingletonModel instance. Every getter reads
 * straight from that singleton, and every setter writes the new value back and then raises a
 * change notification under the property's own name, so bound controls refresh. The view model
 * keeps no copy of its own. Setters for settings that shape dealing or computer play also set the
 * singleton's ResetEngine flag, which the constructor clears, so within this class the flag turns
 * true once any such setting is assigned. The reset methods restore defaults by going through
 * those same setters.
 */
using System;
using System.Collections.ObjectModel;
using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using System.Windows.Input;
using BridgeBaron.Commands;
using BridgeBaron.Types;

namespace BridgeBaron.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        static PList ConventionCardTemplate = new PList(string.Format("pack://application:,,,/assets/Shared/{0}", Properties.Settings.Default.ConventionCardTemplate));

        public ICommand Done { get; private set; }
        public ICommand Reset { get; private set; }

        public SettingsViewModel()
            : base()
        {
            // RelayCommand wraps the parameterless methods, so the Reset button runs ResetCommand,
            // which restores every setting listed in the reset methods.
            Done = new RelayCommand(DoneCommand);
            Reset = new RelayCommand(ResetCommand);
            // Clears the engine flag so it reflects only assignments made after this view model is
            // created. Opening a new settings view model therefore sets any true value left by an
            // earlier one back to false.
            SettingsSingletonModel.Instance.ResetEngine = false;
        }

        void DoneCommand()
        {
        }

        /// <summary>
        /// Read-only pass-throughs with no setter. Because the collections are ObservableCollection
        /// instances, additions or removals made on the singleton's collection notify bound lists
        /// without this class raising anything.
        /// </summary>
        public ObservableCollection<ConventionCard> AvailableConventionCards
        {
            get { return SettingsSingletonModel.Instance.AvailableConventionCards; }
        }

        public ObservableCollection<SignalingCard> AvailableSignalingCards
        {
            get { return SettingsSingletonModel.Instance.AvailableSignalingCards; }
        }

        /// <summary>
        /// This is the pattern for the plain settings below. The setter stores into the singleton
        /// first and notifies afterwards, so a listener reacting to the notification reads the new
        /// value through the getter. No equality check is made, so assigning the current value
        /// still raises a notification.
        /// </summary>
        public Boolean AnnounceGreetings
        {
            get { return SettingsSingletonModel.Instance.AnnounceGreetings; }
            set
            {
                SettingsSingletonModel.Instance.AnnounceGreetings = value;
                // The string must match the property name exactly. A mismatch leaves bound
                // controls showing the old value without raising any error.
                NotifyPropertChanged("AnnounceGreetings");
            }
        }

        public Boolean AnnounceHints
        {
            get { return SettingsSingletonModel.Instance.AnnounceHints; }
            set
            {
                SettingsSingletonModel.Instance.AnnounceHints = value;
                NotifyPropertChanged("AnnounceHints");
            }
        }

        public Boolean AnnounceBids
        {
            get { return SettingsSingletonModel.Instance.AnnounceBids; }
            set
            {
                SettingsSingletonModel.Instance.AnnounceBids = value;
                NotifyPropertChanged("AnnounceBids");
            }
        }

        public Boolean AnnouncePlays
        {
            get { return SettingsSingletonModel.Instance.AnnouncePlays; }
            set
            {
                SettingsSingletonModel.Instance.AnnouncePlays = value;
                NotifyPropertChanged("AnnouncePlays");
            }
        }

        public Boolean SoundEffectsOn
        {
            get { return SettingsSingletonModel.Instance.SoundEffectsOn; }
            set
            {
                SettingsSingletonModel.Instance.SoundEffectsOn = value;
                NotifyPropertChanged("SoundEffectsOn");
            }
        }

        public Boolean ComputerCanClaim
        {
            get { return SettingsSingletonModel.Instance.ComputerCanClaim; }
            set
            {
                SettingsSingletonModel.Instance.ComputerCanClaim = value;
                NotifyPropertChanged("ComputerCanClaim");
            }
        }

        public Boolean RotateNorthDeclarer
        {
            get { return SettingsSingletonModel.Instance.RotateNorthDeclarer; }
            set
            {
                SettingsSingletonModel.Instance.RotateNorthDeclarer = value;
                NotifyPropertChanged("RotateNorthDeclarer");
            }
        }

        public Boolean AutoplaySingletons
        {
            get { return SettingsSingletonModel.Instance.AutoplaySingletons; }
            set
            {
                SettingsSingletonModel.Instance.AutoplaySingletons = value;
                NotifyPropertChanged("AutoplaySingletons");
            }
        }

        public Boolean AlwaysSlowReplay
        {
            get { return SettingsSingletonModel.Instance.AlwaysSlowReplay; }
            set
            {
                SettingsSingletonModel.Instance.AlwaysSlowReplay = value;
                NotifyPropertChanged("AlwaysSlowReplay");
            }
        }

        public Boolean EasyToReadCards
        {
            get { return SettingsSingletonModel.Instance.EasyToReadCards; }
            set
            {
                SettingsSingletonModel.Instance.EasyToReadCards = value;
                NotifyPropertChanged("EasyToReadCards");
            }
        }

        public Boolean DuplicateReplayAllVisible
        {
            // Reads the same singleton as the other properties, reached here through its fully
            // qualified name.
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.DuplicateReplayAllVisible; }
            set
            {
                SettingsSingletonModel.Instance.DuplicateReplayAllVisible = value;
                NotifyPropertChanged("DuplicateReplayAllVisible");
            }
        }

        public Boolean ShowDummyStyle 
        { 
            get { return SettingsSingletonModel.Instance.ShowDummyStyle; }
            set
            {
                SettingsSingletonModel.Instance.ShowDummyStyle = value;
                NotifyPropertChanged("ShowDummyStyle");
            }
        }

        /// <summary>
        /// Changing the game type marks the engine for reset, as do the dealer, best-hand, risk,
        /// skill and double-dummy setters below. The flag is set before the notification, so a
        /// handler responding to GameType already sees ResetEngine true.
        /// </summary>
        public BridgeBaron.Enum.eGameType GameType
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.GameType; }
            set
            {
                SettingsSingletonModel.Instance.GameType = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("GameType");
            }
        }

        /// <summary>
        /// No range checking happens here; whatever integer the view supplies is stored as it is.
        /// </summary>
        public int CloseTrickDelay
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.CloseTrickDelay; }
            set
            {
                SettingsSingletonModel.Instance.CloseTrickDelay = value;
                NotifyPropertChanged("CloseTrickDelay");
            }
        }

        public int BidPlayDelay
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.BidPlayDelay; }
            set
            {
                SettingsSingletonModel.Instance.BidPlayDelay = value;
                NotifyPropertChanged("BidPlayDelay");
            }
        }

        /// <summary>
        /// Stored as a plain integer with no validation. The reset methods put 4 here and 0 in
        /// WhoHasBestHand.
        /// </summary>
        public int WhoIsDealer
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.WhoIsDealer; }
            set
            {
                SettingsSingletonModel.Instance.WhoIsDealer = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("WhoIsDealer");
            }
        }

        public int WhoHasBestHand
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.WhoHasBestHand; }
            set
            {
                SettingsSingletonModel.Instance.WhoHasBestHand = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("WhoHasBestHand");
            }
        }

        /// <summary>
        /// Card image names are stored unchanged; null or empty strings are not rejected here.
        /// </summary>
        public String CardBack
        {
            get { return SettingsSingletonModel.Instance.CardBack; }
            set
            {
                SettingsSingletonModel.Instance.CardBack = value;
                NotifyPropertChanged("CardBack");
            }
        }

        public String CardFace
        {
            get { return SettingsSingletonModel.Instance.CardFace; }
            set
            {
                SettingsSingletonModel.Instance.CardFace = value;
                NotifyPropertChanged("CardFace");
            }
        }

        /// <summary>
        /// The risk and skill values for each partnership are independent integers. Each setter
        /// flags an engine reset even when the value is unchanged.
        /// </summary>
        public int NSOvercallRisk
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.NSOvercallRisk; }
            set
            {
                SettingsSingletonModel.Instance.NSOvercallRisk = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("NSOvercallRisk");
            }
        }

        public int EWOvercallRisk
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.EWOvercallRisk; }
            set
            {
                SettingsSingletonModel.Instance.EWOvercallRisk = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("EWOvercallRisk");
            }
        }
        
        public int NSPreemptRisk
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.NSPreemptRisk; }
            set
            {
                SettingsSingletonModel.Instance.NSPreemptRisk = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("NSPreemptRisk");
            }
        }

        public int EWPreemptRisk
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.EWPreemptRisk; }
            set
            {
                SettingsSingletonModel.Instance.EWPreemptRisk = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("EWPreemptRisk");
            }
        }

        public int NSOpeningRisk
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.NSOpeningRisk; }
            set
            {
                SettingsSingletonModel.Instance.NSOpeningRisk = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("NSOpeningRisk");
            }
        }

        public int EWOpeningRisk
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.EWOpeningRisk; }
            set
            {
                SettingsSingletonModel.Instance.EWOpeningRisk = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("EWOpeningRisk");
            }
        }

        public int NSComputerSkill
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.NSComputerSkill; }
            set
            {
                SettingsSingletonModel.Instance.NSComputerSkill = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("NSComputerSkill");
            }
        }

        public int EWComputerSkill
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.EWComputerSkill; }
            set
            {
                SettingsSingletonModel.Instance.EWComputerSkill = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("EWComputerSkill");
            }
        }

        /// <summary>
        /// The double-dummy switches for each side also flag an engine reset on every assignment,
        /// including one that repeats the current value.
        /// </summary>
        public Boolean NSDoubleDummy
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.NSDoubleDummy; }
            set
            {
                SettingsSingletonModel.Instance.NSDoubleDummy = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("NSDoubleDummy");
            }
        }

        public Boolean EWDoubleDummy
        {
            get { return BridgeBaron.Models.SettingsSingletonModel.Instance.EWDoubleDummy; }
            set
            {
                SettingsSingletonModel.Instance.EWDoubleDummy = value;
                SettingsSingletonModel.Instance.ResetEngine = true;
                NotifyPropertChanged("EWDoubleDummy");
            }
        }

        /// <summary>
        /// Restores the defaults of the first settings tab. Every assignment goes through a
        /// property setter, so each one raises its own notification. The engine-affecting
        /// assignments (dealer, best hand, game type, risks, skills, double dummy) set ResetEngine
        /// true even if the values were already at their defaults. Example: a user who opens
        /// settings and runs only this reset still leaves ResetEngine true.
        /// </summary>
        public void ResetTab_0()
        {
            // These default values are the same ones ResetCommand assigns; keep the two lists in
            // step when changing a default.
            CloseTrickDelay = 1000000;
            BidPlayDelay = 1;
            ComputerCanClaim = true;
            RotateNorthDeclarer = true;
            AutoplaySingletons = true;
            WhoIsDealer = 4;
            WhoHasBestHand = 0;
            DuplicateReplayAllVisible = true;
            GameType = BridgeBaron.Enum.eGameType.DUPLICATE;
            AlwaysSlowReplay = false;
            NSPreemptRisk = 0;
            EWPreemptRisk = 0;
            NSOvercallRisk = 0;
            EWOvercallRisk = 0;
            NSOpeningRisk = 0;
            EWOpeningRisk = 0;
            NSComputerSkill = 0;
            EWComputerSkill = 0;
            NSDoubleDummy = false;
            EWDoubleDummy = false;
        }

        /// <summary>
        /// Restores the announcement and card-appearance defaults. It also assigns GameType, so
        /// unlike the other settings in this group it sets ResetEngine true as a side effect.
        /// </summary>
        public void ResetTab_1()
        {
            AnnounceGreetings = true;
            AnnounceHints = false;
            AnnounceBids = false;
            AnnouncePlays = false;
            SoundEffectsOn = false;
            EasyToReadCards = false;
            CardBack = "CardBack8.png";
            CardFace = "ENG";
            GameType = BridgeBaron.Enum.eGameType.DUPLICATE;
        }

        /// <summary>
        /// Combines both tab resets in one pass and is the action behind the Reset command. It
        /// assigns every setting found in ResetTab_0 and ResetTab_1, with GameType assigned once,
        /// so it raises a notification for each of those properties and, through the dealer and
        /// risk setters, always leaves ResetEngine true.
        /// </summary>
        public void ResetCommand()
        {
            CloseTrickDelay = 1000000;
            BidPlayDelay = 1;
            ComputerCanClaim = true;
            RotateNorthDeclarer = true;
            AutoplaySingletons = true;
            WhoIsDealer = 4;
            WhoHasBestHand = 0;
            AnnounceGreetings = true;
            AnnounceHints = false;
            AnnounceBids = false;
            AnnouncePlays = false;
            SoundEffectsOn = false;
            DuplicateReplayAllVisible = true;
            EasyToReadCards = false;
            CardBack = "CardBack8.png";
            CardFace = "ENG";
            GameType = BridgeBaron.Enum.eGameType.DUPLICATE;
            NSPreemptRisk = 0;
            EWPreemptRisk = 0;
            NSOvercallRisk = 0;
            EWOvercallRisk = 0;
            NSOpeningRisk = 0;
            EWOpeningRisk = 0;
            NSComputerSkill = 0;
            EWComputerSkill = 0;
            NSDoubleDummy = false;
            EWDoubleDummy = false;
        }

        protected override void Unsubscribe()
        {
        }
    }
}
