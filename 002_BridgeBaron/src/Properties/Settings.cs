/*
 * Holds the program's settings on top of ApplicationSettingsBase. Each property reads and writes
 * the base class's store by a string key, and the base class converts the DefaultSettingValue text
 * to the property's type when no saved value exists. User-scoped settings have setters and are
 * kept separately for each user. Application-scoped ones have only getters. Default hands every
 * caller the same instance, so a value set in one place is seen everywhere at once. Values set
 * here stay in memory until the base class's Save writes them out.
 */
using System.Configuration;

namespace BridgeBaron.Properties
{
    /// <summary>
    /// The program's settings, saved per user. Demo mode (modedate) starts on.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized from SettingsBase wraps the new instance so that its reads and writes are
        /// synchronized across threads. It is built once, when the class is first used, and never
        /// replaced.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The shared instance. Code that reads a setting right after another part sets it gets the
        /// new value, even before it is saved.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each indexer key must spell the property's name exactly, because the base class finds
        /// the setting by that name. Renaming a property without its key makes that lookup fail.
        /// This setting is a string, so its "0" default is text, not a number.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public string AffiliateID { get { return (string)this["AffiliateID"]; } set { this["AffiliateID"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AlwaysSlowReplay { get { return (bool)this["AlwaysSlowReplay"]; } set { this["AlwaysSlowReplay"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AnnounceBids { get { return (bool)this["AnnounceBids"]; } set { this["AnnounceBids"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AnnounceGreetings { get { return (bool)this["AnnounceGreetings"]; } set { this["AnnounceGreetings"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AnnounceHints { get { return (bool)this["AnnounceHints"]; } set { this["AnnounceHints"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AnnouncePlays { get { return (bool)this["AnnouncePlays"]; } set { this["AnnouncePlays"] = value; } }
        /// <summary>
        /// The default here is the empty string. Its counterpart tautoplay, below, defaults to "0"
        /// instead, so empty and "0" are different starting values for these two settings.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string autoplay { get { return (string)this["autoplay"]; } set { this["autoplay"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoplaySingletons { get { return (bool)this["AutoplaySingletons"]; } set { this["AutoplaySingletons"] = value; } }
        /// <summary>
        /// The cast unboxes the stored value, so the setting must keep the type int that the
        /// property declares.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int BidPlayDelay { get { return (int)this["BidPlayDelay"]; } set { this["BidPlayDelay"] = value; } }
        [UserScopedSetting, DefaultSettingValue("CardBack8.png")]
        public string CardBack { get { return (string)this["CardBack"]; } set { this["CardBack"] = value; } }
        [UserScopedSetting, DefaultSettingValue("ENG")]
        public string CardFace { get { return (string)this["CardFace"]; } set { this["CardFace"] = value; } }
        /// <summary>
        /// The default of 1000000 still fits in an int, so parsing it into the declared type
        /// succeeds.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1000000")]
        public int CloseTrickDelay { get { return (int)this["CloseTrickDelay"]; } set { this["CloseTrickDelay"] = value; } }
        /// <summary>
        /// This setting is application-scoped and has no setter. Its value comes from the
        /// application's configuration or from this default, and the same value holds for every
        /// user.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("CommonStrings.plist")]
        public string CommonStringsFile { get { return (string)this["CommonStringsFile"]; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ComputerCanClaim { get { return (bool)this["ComputerCanClaim"]; } set { this["ComputerCanClaim"] = value; } }
        [ApplicationScopedSetting, DefaultSettingValue("customConventionCard25.plist")]
        public string ConventionCardTemplate { get { return (string)this["ConventionCardTemplate"]; } }
        [ApplicationScopedSetting, DefaultSettingValue("ConventionNames.plist")]
        public string ConventionsNameFile { get { return (string)this["ConventionsNameFile"]; } }
        [ApplicationScopedSetting, DefaultSettingValue("ConventionPracticeExplanations.plist")]
        public string ConventionsPracticeExplanationFile { get { return (string)this["ConventionsPracticeExplanationFile"]; } }
        /// <summary>
        /// An empty default means no tournament bundle is recorded until code sets one.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string CurrentTournamentBundle { get { return (string)this["CurrentTournamentBundle"]; } set { this["CurrentTournamentBundle"] = value; } }
        /// <summary>
        /// This default text is repeated in the NSConventionCard and EWConventionCard defaults.
        /// Changing one default leaves the other two as they are.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("Standard American")]
        public string DefaultConventionCard { get { return (string)this["DefaultConventionCard"]; } }
        [ApplicationScopedSetting, DefaultSettingValue("Standard")]
        public string DefaultSignalingAgreement { get { return (string)this["DefaultSignalingAgreement"]; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DoubleDummy { get { return (bool)this["DoubleDummy"]; } set { this["DoubleDummy"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DuplicateReplayAllVisible { get { return (bool)this["DuplicateReplayAllVisible"]; } set { this["DuplicateReplayAllVisible"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EasyToReadCards { get { return (bool)this["EasyToReadCards"]; } set { this["EasyToReadCards"] = value; } }
        /// <summary>
        /// The NS and EW settings come in matching sets with the same defaults: skill, convention
        /// card, double dummy, risks, point count and signaling agreement. A new option for one
        /// side needs a twin for the other side.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int EWComputerSkill { get { return (int)this["EWComputerSkill"]; } set { this["EWComputerSkill"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Standard American")]
        public string EWConventionCard { get { return (string)this["EWConventionCard"]; } set { this["EWConventionCard"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EWDoubleDummy { get { return (bool)this["EWDoubleDummy"]; } set { this["EWDoubleDummy"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int EWOpeningRisk { get { return (int)this["EWOpeningRisk"]; } set { this["EWOpeningRisk"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int EWOvercallRisk { get { return (int)this["EWOvercallRisk"]; } set { this["EWOvercallRisk"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int EWPointCount { get { return (int)this["EWPointCount"]; } set { this["EWPointCount"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int EWPreemptRisk { get { return (int)this["EWPreemptRisk"]; } set { this["EWPreemptRisk"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Standard")]
        public string EWSignalingAgreement { get { return (string)this["EWSignalingAgreement"]; } set { this["EWSignalingAgreement"] = value; } }
        /// <summary>
        /// A freshly installed program starts with game type 1.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int GameType { get { return (int)this["GameType"]; } set { this["GameType"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Language { get { return (string)this["Language"]; } set { this["Language"] = value; } }
        /// <summary>
        /// The default is a serialized empty ArrayOfString. This makes the property start as an
        /// empty StringCollection rather than null, so callers can add to it at once.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ListOfLibraryFiles { get { return (global::System.Collections.Specialized.StringCollection)this["ListOfLibraryFiles"]; } set { this["ListOfLibraryFiles"] = value; } }
        /// <summary>
        /// This setting has the same empty-collection default as ListOfLibraryFiles. Its name is
        /// spelled with a lower-case "of", and the key uses that same spelling.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ListofMatches { get { return (global::System.Collections.Specialized.StringCollection)this["ListofMatches"]; } set { this["ListofMatches"] = value; } }
        /// <summary>
        /// The type is long, so the (long) cast unboxes only a long. The default text is parsed
        /// into that type.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("1000")]
        public long MaxNumberOfGeneratedDeals { get { return (long)this["MaxNumberOfGeneratedDeals"]; } }
        /// <summary>
        /// Like MaxNumberOfGeneratedDeals, this setting is read-only at run time. ShortDealNumber,
        /// further down, is a user-scoped int.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("32767")]
        public long MaxShortDealNumber { get { return (long)this["MaxShortDealNumber"]; } }
        /// <summary>
        /// The setting is user-scoped, so each user's saved value is kept separately. A user with
        /// nothing saved gets True.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool modedate { get { return (bool)this["modedate"]; } set { this["modedate"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int NSComputerSkill { get { return (int)this["NSComputerSkill"]; } set { this["NSComputerSkill"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Standard American")]
        public string NSConventionCard { get { return (string)this["NSConventionCard"]; } set { this["NSConventionCard"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool NSDoubleDummy { get { return (bool)this["NSDoubleDummy"]; } set { this["NSDoubleDummy"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int NSOpeningRisk { get { return (int)this["NSOpeningRisk"]; } set { this["NSOpeningRisk"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int NSOvercallRisk { get { return (int)this["NSOvercallRisk"]; } set { this["NSOvercallRisk"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int NSPointCount { get { return (int)this["NSPointCount"]; } set { this["NSPointCount"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int NSPreemptRisk { get { return (int)this["NSPreemptRisk"]; } set { this["NSPreemptRisk"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Standard")]
        public string NSSignalingAgreement { get { return (string)this["NSSignalingAgreement"]; } set { this["NSSignalingAgreement"] = value; } }
        /// <summary>
        /// RememberMe, SavedUser, SavedPassword and SavedScore all start out False or empty for a
        /// user with nothing saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool RememberMe { get { return (bool)this["RememberMe"]; } set { this["RememberMe"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool RotateNorthDeclarer { get { return (bool)this["RotateNorthDeclarer"]; } set { this["RotateNorthDeclarer"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string SavedPassword { get { return (string)this["SavedPassword"]; } set { this["SavedPassword"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string SavedScore { get { return (string)this["SavedScore"]; } set { this["SavedScore"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string SavedUser { get { return (string)this["SavedUser"]; } set { this["SavedUser"] = value; } }
        /// <summary>
        /// This setting is an int, while MaxShortDealNumber above is a long. Comparing the two
        /// widens the int to a long.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int ShortDealNumber { get { return (int)this["ShortDealNumber"]; } set { this["ShortDealNumber"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowDummyStyle { get { return (bool)this["ShowDummyStyle"]; } set { this["ShowDummyStyle"] = value; } }
        [ApplicationScopedSetting, DefaultSettingValue("SignalStrings.plist")]
        public string SignalStrings { get { return (string)this["SignalStrings"]; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SoundEffectsOn { get { return (bool)this["SoundEffectsOn"]; } set { this["SoundEffectsOn"] = value; } }
        /// <summary>
        /// The declared type is string even though the default reads "0". Callers get the text "0",
        /// not a number.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public string tautoplay { get { return (string)this["tautoplay"]; } set { this["tautoplay"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int WhoHasBestHand { get { return (int)this["WhoHasBestHand"]; } set { this["WhoHasBestHand"] = value; } }
        /// <summary>
        /// This setting defaults to 4, while WhoHasBestHand above defaults to 0. Both are stored as
        /// plain ints with no range check here, so any int can be set and saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("4")]
        public int WhoIsDealer { get { return (int)this["WhoIsDealer"]; } set { this["WhoIsDealer"] = value; } }
    }
}
