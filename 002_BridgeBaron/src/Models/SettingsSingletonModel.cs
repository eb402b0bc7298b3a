/*
 * Persists the game's user options through Properties.Settings.Default and mirrors each one in a
 * WPF dependency property, so the UI gets change notifications and changes to card appearance can
 * trigger a redraw. Most CLR setters write three things: the dependency property, the stored
 * setting, and an immediate Save() to disk. Most getters read the stored setting directly. The
 * single shared instance is built lazily by Instance, which picks a default Language and then
 * fills the convention-card and signaling-card lists from two folders, with custom files taking
 * precedence over same-named stock files.
 */
using BridgeBaron.Enum;
using BridgeBaron.Helpers;
using BridgeBaron.Models.ConventionCardModels;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace BridgeBaron.Models
{
    /// <summary>
    /// One shared object holds every option, reached through Instance. GetValue/SetValue and the
    /// PropertyChangedCallback signatures below show that BaseModel is a DependencyObject.
    /// </summary>
    public class SettingsSingletonModel : BaseModel, IDisposable
    {
        public const int appgroupID = 11;

        #region conventions et schemas de signalisation
        /// <summary>
        /// Holds the convention cards built by loadAvailableConventionCards. Each load replaces the
        /// whole collection object rather than clearing it, so anything holding the old reference
        /// keeps the old list.
        /// </summary>
        public ObservableCollection<ConventionCard> AvailableConventionCards
        {
            get { return (ObservableCollection<ConventionCard>)GetValue(AvailableConventionCardsProperty); }
            set { SetValue(AvailableConventionCardsProperty, value); }
        }
        /// <summary>
        /// Does a linear, case-sensitive scan and returns the first card whose Name matches
        /// exactly, or null if none does or the name is null. The loaders keep names unique except
        /// among custom files, so normally at most one card can match.
        /// </summary>
        public ConventionCard GetByName(string ConventionCardName)
        {
            foreach (ConventionCard c in AvailableConventionCards)
                if (c.Name == ConventionCardName)
                    return c;
            return null;
        }
        /// <summary>
        /// Holds the signaling cards built by loadAvailableSignalingCards. The whole collection is
        /// replaced on each load, the same way as AvailableConventionCards.
        /// </summary>
        public ObservableCollection<SignalingCard> AvailableSignalingCards
        {
            get { return (ObservableCollection<SignalingCard>)GetValue(AvailableSignalingCardsProperty); }
            set { SetValue(AvailableSignalingCardsProperty, value); }
        }
        /// <summary>
        /// Returns the first signaling card whose Name matches exactly, or null when no card
        /// matches.
        /// </summary>
        public SignalingCard GetBySCName(string SignalingCardName)
        {
            foreach (SignalingCard sc in AvailableSignalingCards)
                if (sc.Name == SignalingCardName)
                    return sc;
            return null;
        }
        #endregion

        #region generaux options
        /// <summary>
        /// The general options that follow share a pattern: the getter reads the stored setting and
        /// ignores the dependency property, and the setter updates the dependency property, stores
        /// the value, and saves at once. Each assignment therefore costs a settings write. WPF
        /// bindings set the dependency property directly without going through this wrapper, so
        /// only assignments through the CLR property are persisted.
        /// </summary>
        public bool AnnounceGreetings
        {
            get { return Properties.Settings.Default.AnnounceGreetings; }
            set { SetValue(AnnounceGreetingsProperty, value); Properties.Settings.Default.AnnounceGreetings = value; Properties.Settings.Default.Save(); }
        }
        public bool AnnounceHints
        {
            get { return Properties.Settings.Default.AnnounceHints; }
            set { SetValue(AnnounceHintsProperty, value); Properties.Settings.Default.AnnounceHints = value; Properties.Settings.Default.Save(); }
        }
        public bool AnnounceBids
        {
            get { return Properties.Settings.Default.AnnounceBids; }
            set { SetValue(AnnounceBidsProperty, value); Properties.Settings.Default.AnnounceBids = value; Properties.Settings.Default.Save(); }
        }
        public bool AnnouncePlays
        {
            get { return Properties.Settings.Default.AnnouncePlays; }
            set { SetValue(AnnouncePlaysProperty, value); Properties.Settings.Default.AnnouncePlays = value; Properties.Settings.Default.Save(); }
        }
        public bool SoundEffectsOn
        {
            get { return Properties.Settings.Default.SoundEffectsOn; }
            set { SetValue(SoundEffectsOnProperty, value); Properties.Settings.Default.SoundEffectsOn = value; Properties.Settings.Default.Save(); }
        }
        public bool ComputerCanClaim
        {
            get { return Properties.Settings.Default.ComputerCanClaim; }
            set { SetValue(ComputerCanClaimProperty, value); Properties.Settings.Default.ComputerCanClaim = value; Properties.Settings.Default.Save(); }
        }
        public bool RotateNorthDeclarer
        {
            get { return Properties.Settings.Default.RotateNorthDeclarer; }
            set { SetValue(RotateNorthDeclarerProperty, value); Properties.Settings.Default.RotateNorthDeclarer = value; Properties.Settings.Default.Save(); }
        }
        public bool AutoplaySingletons
        {
            get { return Properties.Settings.Default.AutoplaySingletons; }
            set { SetValue(AutoplaySingletonsProperty, value); Properties.Settings.Default.AutoplaySingletons = value; Properties.Settings.Default.Save(); }
        }

        public bool DoubleDummy
        {
            get { return Properties.Settings.Default.DoubleDummy; }
            set { SetValue(DoubleDummyProperty, value); Properties.Settings.Default.DoubleDummy = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// Unlike the setters above, this one stores and saves before calling SetValue. Any
        /// listener reacting to the dependency-property change therefore sees the new value in
        /// Properties.Settings.Default too.
        /// </summary>
        public bool NSDoubleDummy
        {
            get { return Properties.Settings.Default.NSDoubleDummy; }
            set { Properties.Settings.Default.NSDoubleDummy = value; Properties.Settings.Default.Save(); SetValue(NSDoubleDummyProperty, value); }
        }
        public bool EWDoubleDummy
        {
            get { return Properties.Settings.Default.EWDoubleDummy; }
            set { Properties.Settings.Default.EWDoubleDummy = value; Properties.Settings.Default.Save(); SetValue(EWDoubleDummyProperty, value); }
        }
        /// <summary>
        /// Saving before SetValue matters here because SetValue fires
        /// EasyToReadCardsPropertyChanged. The card faces are therefore redrawn after the stored
        /// setting already holds the new value.
        /// </summary>
        public bool EasyToReadCards
        {
            get { return Properties.Settings.Default.EasyToReadCards; }
            set { Properties.Settings.Default.EasyToReadCards = value; Properties.Settings.Default.Save(); SetValue(EasyToReadCardsProperty, value); }
        }
        /// <summary>
        /// This callback is registered in EasyToReadCardsProperty's metadata. WPF calls it only
        /// when the value actually changes, so assigning the same bool twice does not redraw.
        /// </summary>
        protected static void EasyToReadCardsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        { CardDeck.UpdateCardFaces(); }
        public bool DuplicateReplayAllVisible
        {
            get { return Properties.Settings.Default.DuplicateReplayAllVisible; }
            set { SetValue(DuplicateReplayAllVisibleProperty, value); Properties.Settings.Default.DuplicateReplayAllVisible = value; Properties.Settings.Default.Save(); }
        }
        public bool RememberMe
        {
            get { return Properties.Settings.Default.RememberMe; }
            set { SetValue(RememberMeProperty, value); Properties.Settings.Default.RememberMe = value; Properties.Settings.Default.Save(); }
        }
        public bool ShowDummyStyle
        {
            get { return Properties.Settings.Default.ShowDummyStyle; }
            set { SetValue(ShowDummyStyleProperty, value); Properties.Settings.Default.ShowDummyStyle = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// The getter reads the dependency property, not the setting. Its default comes from the
        /// stored int cast to eGameType when the type is initialized, and the setter stores the
        /// enum back as its int value.
        /// </summary>
        public eGameType GameType
        {
            get { return (eGameType)GetValue(GameTypeProperty); }
            set { SetValue(GameTypeProperty, value); Properties.Settings.Default.GameType = (int)value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// This flag is held only in memory, backed by rse. It has no dependency property and is
        /// not saved, so it starts false on every run and changes raise no notification.
        /// </summary>
        public bool ResetEngine
        {
            get { return rse; }
            set { rse = value; }
        }
        bool rse = false;

        public void Dispose()
        {
        }

        /// <summary>
        /// The two delay values are plain ints that are stored and saved on every set. No range is
        /// enforced here.
        /// </summary>
        public int CloseTrickDelay
        {
            get { return Properties.Settings.Default.CloseTrickDelay; }
            set { SetValue(CloseTrickDelayProperty, value); Properties.Settings.Default.CloseTrickDelay = value; Properties.Settings.Default.Save(); }
        }
        public int BidPlayDelay
        {
            get { return Properties.Settings.Default.BidPlayDelay; }
            set { SetValue(BidPlayDelayProperty, value); Properties.Settings.Default.BidPlayDelay = value; Properties.Settings.Default.Save(); }
        }
        public int WhoIsDealer
        {
            get { return Properties.Settings.Default.WhoIsDealer; }
            set { SetValue(WhoIsDealerProperty, value); Properties.Settings.Default.WhoIsDealer = value; Properties.Settings.Default.Save(); }
        }
        public int WhoHasBestHand
        {
            get { return Properties.Settings.Default.WhoHasBestHand; }
            set { SetValue(WhoHasBestHandProperty, value); Properties.Settings.Default.WhoHasBestHand = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// The getter reads the dependency property, whose default is the stored CardBack at type
        /// initialization. The setter saves first and then calls SetValue, so
        /// CardBackPropertyChanged runs with the setting already updated.
        /// </summary>
        public string CardBack
        {
            get
            { return (string)GetValue(CardBackProperty); }
            set
            {
                Properties.Settings.Default.CardBack = value;
                Properties.Settings.Default.Save();
                SetValue(CardBackProperty, value);
            }
        }
        /// <summary>
        /// This callback is registered on CardBackProperty. It asks CardDeck to refresh card backs,
        /// and runs only when the string actually changes.
        /// </summary>
        protected static void CardBackPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        { CardDeck.UpdateCardBacks(); }
        /// <summary>
        /// CardFace follows the same read-from-dependency-property, save-then-notify pattern as
        /// CardBack.
        /// </summary>
        public string CardFace
        {
            get
            { return (string)GetValue(CardFaceProperty); }
            set
            {
                Properties.Settings.Default.CardFace = value;
                Properties.Settings.Default.Save();
                SetValue(CardFaceProperty, value);
            }
        }
        /// <summary>
        /// This callback is registered on CardFaceProperty. It refreshes faces through the same
        /// CardDeck call that EasyToReadCards uses.
        /// </summary>
        protected static void CardFacePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        { CardDeck.UpdateCardFaces(); }

        /// <summary>
        /// The risk, skill and point-count values below are kept separately for the NS and EW
        /// partnerships. They are stored as raw ints with no validation.
        /// </summary>
        public int NSOvercallRisk
        {
            get { return Properties.Settings.Default.NSOvercallRisk; }
            set { SetValue(NSOvercallRiskProperty, value); Properties.Settings.Default.NSOvercallRisk = value; Properties.Settings.Default.Save(); }
        }
        public int EWOvercallRisk
        {
            get { return Properties.Settings.Default.EWOvercallRisk; }
            set { SetValue(EWOvercallRiskProperty, value); Properties.Settings.Default.EWOvercallRisk = value; Properties.Settings.Default.Save(); }
        }

        public int NSPreemptRisk
        {
            get { return Properties.Settings.Default.NSPreemptRisk; }
            set { SetValue(NSPreemptRiskProperty, value); Properties.Settings.Default.NSPreemptRisk = value; Properties.Settings.Default.Save(); }
        }
        public int EWPreemptRisk
        {
            get { return Properties.Settings.Default.EWPreemptRisk; }
            set { SetValue(EWPreemptRiskProperty, value); Properties.Settings.Default.EWPreemptRisk = value; Properties.Settings.Default.Save(); }
        }

        public int NSOpeningRisk
        {
            get { return Properties.Settings.Default.NSOpeningRisk; }
            set { SetValue(NSOpeningRiskProperty, value); Properties.Settings.Default.NSOpeningRisk = value; Properties.Settings.Default.Save(); }
        }
        public int EWOpeningRisk
        {
            get { return Properties.Settings.Default.EWOpeningRisk; }
            set { SetValue(EWOpeningRiskProperty, value); Properties.Settings.Default.EWOpeningRisk = value; Properties.Settings.Default.Save(); }
        }

        public int NSComputerSkill
        {
            get { return Properties.Settings.Default.NSComputerSkill; }
            set { SetValue(NSComputerSkillProperty, value); Properties.Settings.Default.NSComputerSkill = value; Properties.Settings.Default.Save(); }
        }
        public int EWComputerSkill
        {
            get { return Properties.Settings.Default.EWComputerSkill; }
            set { SetValue(EWComputerSkillProperty, value); Properties.Settings.Default.EWComputerSkill = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// Unlike EWPointCount, this getter returns the dependency-property value. That value
        /// starts from the stored NSPointCount and then tracks every set made through this wrapper.
        /// </summary>
        public int NSPointCount
        {
            get { return (int)GetValue(NSPointCountProperty); }
            set { SetValue(NSPointCountProperty, value); Properties.Settings.Default.NSPointCount = value; Properties.Settings.Default.Save(); }
        }
        public int EWPointCount
        {
            get { return Properties.Settings.Default.EWPointCount; }
            set { SetValue(EWPointCountProperty, value); Properties.Settings.Default.EWPointCount = value; Properties.Settings.Default.Save(); }
        }
        public int ShortDealNumber
        {
            get { return Properties.Settings.Default.ShortDealNumber; }
            set { SetValue(ShortDealNumberProperty, value); Properties.Settings.Default.ShortDealNumber = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Instance relies on this value. A value shorter than 2 characters causes it to be
        /// replaced with a three-letter code on first access.
        /// </summary>
        public string Language
        {
            get { return Properties.Settings.Default.Language; }
            set { SetValue(LanguageProperty, value); Properties.Settings.Default.Language = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// The convention-card and signaling-agreement selections are stored as names, which can be
        /// resolved with GetByName and GetBySCName.
        /// </summary>
        public string NSConventionCard
        {
            get { return Properties.Settings.Default.NSConventionCard; }
            set { SetValue(NSConventionCardProperty, value); Properties.Settings.Default.NSConventionCard = value; Properties.Settings.Default.Save(); }
        }
        public string EWConventionCard
        {
            get { return Properties.Settings.Default.EWConventionCard; }
            set { SetValue(EWConventionCardProperty, value); Properties.Settings.Default.EWConventionCard = value; Properties.Settings.Default.Save(); }
        }
        public string NSSignalingAgreement
        {
            get { return Properties.Settings.Default.NSSignalingAgreement; }
            set { SetValue(NSSignalingAgreementProperty, value); Properties.Settings.Default.NSSignalingAgreement = value; Properties.Settings.Default.Save(); }
        }
        public string EWSignalingAgreement
        {
            get { return Properties.Settings.Default.EWSignalingAgreement; }
            set { SetValue(EWSignalingAgreementProperty, value); Properties.Settings.Default.EWSignalingAgreement = value; Properties.Settings.Default.Save(); }
        }
        public string SavedUser
        {
            get { return Properties.Settings.Default.SavedUser; }
            set { SetValue(SavedUserProperty, value); Properties.Settings.Default.SavedUser = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// Like every other string option, this is stored with Properties.Settings.Default and
        /// saved as given.
        /// </summary>
        public string SavedPassword
        {
            get { return Properties.Settings.Default.SavedPassword; }
            set { SetValue(SavedPasswordProperty, value); Properties.Settings.Default.SavedPassword = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// Backed by the stored setting named autoplay, not by one named after the property.
        /// </summary>
        public string LastDate
        {
            get { return Properties.Settings.Default.autoplay; }
            set { SetValue(LastDateProperty, value); Properties.Settings.Default.autoplay = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// Backed by the stored setting named tautoplay.
        /// </summary>
        public string TExpirationDate
        {
            get { return Properties.Settings.Default.tautoplay; }
            set { SetValue(TExpirationDateProperty, value); Properties.Settings.Default.tautoplay = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// Backed by the stored setting named modedate. Its dependency property is registered under
        /// the name "demomode".
        /// </summary>
        public bool DemoMode
        {
            get { return Properties.Settings.Default.modedate; }
            set { SetValue(DemoModeProperty, value); Properties.Settings.Default.modedate = value; Properties.Settings.Default.Save(); }
        }
        public bool AlwaysSlowReplay
        {
            get { return Properties.Settings.Default.AlwaysSlowReplay; }
            set { SetValue(AlwaysSlowReplayProperty, value); Properties.Settings.Default.AlwaysSlowReplay = value; Properties.Settings.Default.Save(); }
        }
        /// <summary>
        /// This option has no dependency property, so a set here only stores and saves it and
        /// raises no change notification.
        /// </summary>
        public string SavedScore
        {
            get { return Properties.Settings.Default.SavedScore; }
            set { Properties.Settings.Default.SavedScore = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// The default collection in this metadata is a single instance shared by the property. The
        /// loaders assign a fresh collection, so the default is only visible before the first load.
        /// </summary>
        public static DependencyProperty AvailableConventionCardsProperty = DependencyProperty.Register("AvailableConventionCards", typeof(ObservableCollection<ConventionCard>), typeof(SettingsSingletonModel)
            , new FrameworkPropertyMetadata(new ObservableCollection<ConventionCard>()));
        public static DependencyProperty AvailableSignalingCardsProperty = DependencyProperty.Register("AvailableSignalingCards", typeof(ObservableCollection<SignalingCard>), typeof(SettingsSingletonModel)
            , new FrameworkPropertyMetadata(new ObservableCollection<SignalingCard>()));

        /// <summary>
        /// Each default value is read from Properties.Settings.Default when the static fields are
        /// initialized, in textual order. A later change to the stored setting that bypasses these
        /// wrappers is not reflected in the dependency property.
        /// </summary>
        public static DependencyProperty AnnounceGreetingsProperty = DependencyProperty.Register("AnnounceGreetings", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.AnnounceGreetings));
        public static DependencyProperty AnnounceHintsProperty = DependencyProperty.Register("AnnounceHints", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.AnnounceHints));
        public static DependencyProperty AnnounceBidsProperty = DependencyProperty.Register("AnnounceBids", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.AnnounceBids));
        public static DependencyProperty AnnouncePlaysProperty = DependencyProperty.Register("AnnouncePlays", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.AnnouncePlays));
        public static DependencyProperty SoundEffectsOnProperty = DependencyProperty.Register("SoundEffectsOn", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.SoundEffectsOn));
        public static DependencyProperty ComputerCanClaimProperty = DependencyProperty.Register("ComputerCanClaim", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.ComputerCanClaim));
        public static DependencyProperty RotateNorthDeclarerProperty = DependencyProperty.Register("RotateNorthDeclarer", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.RotateNorthDeclarer));
        public static DependencyProperty AutoplaySingletonsProperty = DependencyProperty.Register("AutoplaySingletons", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.AutoplaySingletons));
        public static DependencyProperty DoubleDummyProperty = DependencyProperty.Register("DoubleDummy", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.DoubleDummy));
        public static DependencyProperty NSDoubleDummyProperty = DependencyProperty.Register("NSDoubleDummy", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSDoubleDummy));
        public static DependencyProperty EWDoubleDummyProperty = DependencyProperty.Register("EWDoubleDummy", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWDoubleDummy));
        /// <summary>
        /// This registration wires EasyToReadCardsPropertyChanged. Removing the callback would stop
        /// the card-face refresh when the option changes.
        /// </summary>
        public static DependencyProperty EasyToReadCardsProperty = DependencyProperty.Register("EasyToReadCards", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EasyToReadCards, new PropertyChangedCallback(EasyToReadCardsPropertyChanged)));
        public static DependencyProperty DuplicateReplayAllVisibleProperty = DependencyProperty.Register("DuplicateReplayAllVisible", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.DuplicateReplayAllVisible));
        public static DependencyProperty RememberMeProperty = DependencyProperty.Register("RememberMe", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.RememberMe));
        public static DependencyProperty ShowDummyStyleProperty = DependencyProperty.Register("ShowDummyStyle", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.ShowDummyStyle));
        /// <summary>
        /// The stored int is cast to eGameType without checking that the value is a defined member
        /// of the enum.
        /// </summary>
        public static DependencyProperty GameTypeProperty = DependencyProperty.Register("GameType", typeof(eGameType), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata((eGameType)Properties.Settings.Default.GameType));
        public static DependencyProperty CloseTrickDelayProperty = DependencyProperty.Register("CloseTrickDelay", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.CloseTrickDelay));
        public static DependencyProperty BidPlayDelayProperty = DependencyProperty.Register("BidPlayDelay", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.BidPlayDelay));
        public static DependencyProperty WhoIsDealerProperty = DependencyProperty.Register("WhoIsDealer", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.WhoIsDealer));
        public static DependencyProperty WhoHasBestHandProperty = DependencyProperty.Register("WhoHasBestHand", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.WhoHasBestHand));
        /// <summary>
        /// CardBack and CardFace are the only string properties with change callbacks. Both redraw
        /// through CardDeck.
        /// </summary>
        public static DependencyProperty CardBackProperty = DependencyProperty.Register("CardBack", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.CardBack, new PropertyChangedCallback(CardBackPropertyChanged)));
        public static DependencyProperty CardFaceProperty = DependencyProperty.Register("CardFace", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.CardFace, new PropertyChangedCallback(CardFacePropertyChanged)));
        public static DependencyProperty NSOvercallRiskProperty = DependencyProperty.Register("NSOvercallRisk", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSOvercallRisk));
        public static DependencyProperty EWOvercallRiskProperty = DependencyProperty.Register("EWOvercallRisk", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWOvercallRisk));
        public static DependencyProperty NSPreemptRiskProperty = DependencyProperty.Register("NSPreemptRisk", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSPreemptRisk));
        public static DependencyProperty EWPreemptRiskProperty = DependencyProperty.Register("EWPreemptRisk", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWPreemptRisk));
        public static DependencyProperty NSOpeningRiskProperty = DependencyProperty.Register("NSOpeningRisk", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSOpeningRisk));
        public static DependencyProperty EWOpeningRiskProperty = DependencyProperty.Register("EWOpeningRisk", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWOpeningRisk));
        public static DependencyProperty NSComputerSkillProperty = DependencyProperty.Register("NSComputerSkill", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSComputerSkill));
        public static DependencyProperty EWComputerSkillProperty = DependencyProperty.Register("EWComputerSkill", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWComputerSkill));
        public static DependencyProperty NSPointCountProperty = DependencyProperty.Register("NSPointCount", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSPointCount));
        public static DependencyProperty EWPointCountProperty = DependencyProperty.Register("EWPointCount", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWPointCount));
        public static DependencyProperty ShortDealNumberProperty = DependencyProperty.Register("ShortDealNumber", typeof(int), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.ShortDealNumber));
        public static DependencyProperty LanguageProperty = DependencyProperty.Register("Language", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.Language));
        public static DependencyProperty NSConventionCardProperty = DependencyProperty.Register("NSConventionCard", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSConventionCard));
        public static DependencyProperty EWConventionCardProperty = DependencyProperty.Register("EWConventionCard", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWConventionCard));
        public static DependencyProperty NSSignalingAgreementProperty = DependencyProperty.Register("NSSignalingAgreement", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.NSSignalingAgreement));
        public static DependencyProperty EWSignalingAgreementProperty = DependencyProperty.Register("EWSignalingAgreement", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.EWSignalingAgreement));
        public static DependencyProperty SavedUserProperty = DependencyProperty.Register("SavedUser", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.SavedUser));
        public static DependencyProperty SavedPasswordProperty = DependencyProperty.Register("SavedPassword", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.SavedPassword));
        public static DependencyProperty LastDateProperty = DependencyProperty.Register("LastDate", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.autoplay));
        public static DependencyProperty TExpirationDateProperty = DependencyProperty.Register("TExpirationDate", typeof(string), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.tautoplay));
        /// <summary>
        /// This property and the next one are registered under lowercase names that differ from
        /// their CLR property names.
        /// </summary>
        public static DependencyProperty DemoModeProperty = DependencyProperty.Register("demomode", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.modedate));
        public static DependencyProperty AlwaysSlowReplayProperty = DependencyProperty.Register("alwaysslowreplay", typeof(bool), typeof(SettingsSingletonModel), new FrameworkPropertyMetadata(Properties.Settings.Default.AlwaysSlowReplay));

        #endregion

        #region singleton
        /// <summary>
        /// Declared volatile so that the unlocked null check in Instance reads the latest published
        /// reference.
        /// </summary>
        private static volatile SettingsSingletonModel _instance = null;
        /// <summary>
        /// The lock object for first-time construction in Instance. It is private, so no outside
        /// code can take the same lock.
        /// </summary>
        private static object syncRoot = new Object();

        /// <summary>
        /// Builds the convention-card list in two passes. First, every *.bbp file in
        /// CustomConventionPath is added with second argument true. Then each *.bbp in
        /// ConventionCardPath is added with false, but only if its Name is not yet present. For
        /// example, with custom "A" and stock "A" and "B", the list becomes custom A then stock B.
        /// </summary>
        public void loadAvailableConventionCards()
        {
            // Replaces the bound collection up front. If loading fails, the list keeps whatever
            // was added before the exception.
            AvailableConventionCards = new ObservableCollection<ConventionCardModels.ConventionCard>();
            try
            {
                // Tracks names already added, for the duplicate check. Contains is a linear scan,
                // so each stock file costs a pass over the names collected so far.
                ObservableCollection<string> Cards = new ObservableCollection<string>();
                if (Directory.Exists(FileHelper.CustomConventionPath))
                {
                    foreach (var v in Directory.GetFiles(FileHelper.CustomConventionPath, "*.bbp"))
                    {
                        // Custom cards are added without a name check, so two custom files with
                        // the same Name both appear.
                        ConventionCard cc = new ConventionCard(v, true);
                        AvailableConventionCards.Add(cc);
                        Cards.Add(cc.Name);
                    }
                }

                // If a folder is missing, its pass is skipped silently. With both folders missing,
                // the result is an empty list.
                if (Directory.Exists(FileHelper.ConventionCardPath))
                {
                    foreach (var v in Directory.GetFiles(FileHelper.ConventionCardPath, "*.bbp"))
                    {
                        ConventionCard cc = new ConventionCard(v, false);
                        if (!Cards.Contains(cc.Name))
                        {
                            AvailableConventionCards.Add(cc);
                            Cards.Add(cc.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from reading a folder or building a card, ends both
                // passes. The error is shown together with CustomConventionPath, even when the
                // failure came from the stock folder.
                MessageBox.Show("loadAvailableConventionCards () : " + ex.Message + "\n" + FileHelper.CustomConventionPath);
            }
        }
        /// <summary>
        /// Inserts or replaces one card by Name. If a card with the same name exists, cc takes its
        /// index, cc.reloadFromEngine() is called, and the method returns. Otherwise cc is appended
        /// without a reload.
        /// </summary>
        public void loadAvailableConventionCards(ConventionCard cc)
        {
            foreach (ConventionCard card in AvailableConventionCards)
            {
                if (card.Name == cc.Name)
                {
                    // The indexer assignment raises a Replace change on the ObservableCollection,
                    // so bound views update that single position.
                    AvailableConventionCards[AvailableConventionCards.IndexOf(card)] = cc;
                    cc.reloadFromEngine();
                    // This early return is required. Continuing the foreach after changing the
                    // collection would throw InvalidOperationException on the next iteration.
                    return;
                }
            }
            AvailableConventionCards.Add(cc);
        }


        /// <summary>
        /// Mirrors loadAvailableConventionCards for *.bbs files. Custom files are added first, and
        /// stock files are added only if their Name is new.
        /// </summary>
        public void loadAvailableSignalingCards()
        {
            // The collection is replaced before loading, so a failure leaves a partial list rather
            // than the previous one.
            AvailableSignalingCards = new ObservableCollection<SignalingCard>();

            try
            {
                ObservableCollection<string> Cards = new ObservableCollection<string>();
                if (Directory.Exists(FileHelper.CustomConventionPath))
                {
                    foreach (var v in Directory.GetFiles(FileHelper.CustomConventionPath, "*.bbs"))
                    {
                        SignalingCard cc = new SignalingCard(v, true);
                        AvailableSignalingCards.Add(cc);
                        Cards.Add(cc.Name);
                    }
                }
                if (Directory.Exists(FileHelper.ConventionCardPath))
                {
                    foreach (var v in Directory.GetFiles(FileHelper.ConventionCardPath, "*.bbs"))
                    {
                        SignalingCard cc = new SignalingCard(v, false);
                        // A stock signaling card whose name matches one already in the list is
                        // skipped, so the custom version wins.
                        if (!Cards.Contains(cc.Name))
                        {
                            AvailableSignalingCards.Add(cc);
                            Cards.Add(cc.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The same error handling as the convention loader. The whole load stops on the
                // first exception and the message shows the custom path.
                MessageBox.Show("loadAvailableConventionCards () : " + ex.Message + "\n" + FileHelper.CustomConventionPath);
            }
        }
        public static void SetDefaultSettings()
        {

        }

        #region CorD

        private static void Open()
        {
        }

        #endregion
        /// <summary>
        /// Lazily creates the single instance with double-checked locking. A reader sees the
        /// unlocked check fail only on first use; inside the lock the check is repeated so that
        /// only one thread constructs. After construction it sets a default Language and then loads
        /// convention cards and then signaling cards.
        /// </summary>
        public static SettingsSingletonModel Instance
        {
            get
            {
                // This first check is done without the lock, so later calls return at once without
                // taking it.
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second check stops a thread that waited on the lock from building a
                        // second instance after another thread already did.
                        if (_instance == null)
                        {
                            _instance = new SettingsSingletonModel();
                            try
                            {
                                // A stored Language of 0 or 1 characters is replaced. A null
                                // Language makes .Length throw, and the catch below then sets
                                // "ENG".
                                if (_instance.Language.Length < 2)
                                {
                                    CultureInfo culture = CultureInfo.InstalledUICulture;
                                    var languageName = culture.ThreeLetterISOLanguageName;
                                    // ThreeLetterISOLanguageName is compared upper-cased. A French
                                    // or German installed UI yields "FRA" or "DEU"; any other
                                    // language, such as one reporting "spa", falls back to "ENG".
                                    // The setter also saves the choice, so this runs only until a
                                    // valid code is stored.
                                    if (languageName.ToUpper() == "FRA" || languageName.ToUpper() == "DEU")
                                    {
                                        _instance.Language = languageName.ToUpper();
                                    }
                                    else _instance.Language = "ENG";
                                }
                            }
                            catch (Exception ex)
                            {
                                // Here _instance is already assigned and this thread holds the
                                // reentrant lock, so Instance returns the same object rather than
                                // building another one.
                                Instance.Language = "ENG";
                            }
                            // The cards load after the language is set, and convention cards
                            // always load before signaling cards.
                            _instance.loadAvailableConventionCards();
                            _instance.loadAvailableSignalingCards();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion
    }

}
