/*
 * Holds the position, size and window state of ten windows as per-user settings, five per window
 * and fifty in all. Each property reads and writes the ApplicationSettingsBase indexer under a key
 * equal to its own name, and casts the stored object back to double or WindowState. Callers reach
 * the values through the one shared instance that Default returns. The base class loads a user's
 * saved value on the first read and falls back to the attribute's default text when none is saved.
 * Changes stay in memory until Save is called on that instance.
 */
using System.Configuration;

namespace BridgeBaron.Properties
{
    /// <summary>
    /// Window sizes, positions and states, saved per user.
    /// </summary>
    public sealed class Settings1 : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes the indexer thread-synchronized. The static readonly field is set
        /// once, when the class is first used, so every caller shares this one object and its
        /// unsaved changes.
        /// </summary>
        private static readonly Settings1 defaultInstance = (Settings1)Synchronized(new Settings1());

        /// <summary>
        /// Returns the same instance on every call. A Settings1 built with new would hold a second,
        /// separate set of values, and saving one would not refresh the other's values in memory.
        /// </summary>
        public static Settings1 Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The key string must match the property name exactly, because the base class registers
        /// each setting under its property's name. A misspelt key throws
        /// SettingsPropertyNotFoundException. Renaming a property and its key together leaves any
        /// value saved under the old name unread, so the default comes back. The default text is
        /// converted with the setting's type, so "320" reads as 320.0. With the width below, the
        /// bidding box defaults to 320 by 320.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("320")]
        public double BiddingBoxWindowHeight { get { return (double)this["BiddingBoxWindowHeight"]; } set { this["BiddingBoxWindowHeight"] = value; } }
        /// <summary>
        /// Every Left and Top in this class defaults to 100, so windows with no saved position all
        /// share the same corner point and overlap.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("100")]
        public double BiddingBoxWindowLeft { get { return (double)this["BiddingBoxWindowLeft"]; } set { this["BiddingBoxWindowLeft"] = value; } }
        /// <summary>
        /// The text "Normal" becomes WindowState.Normal through the enum's type converter. The
        /// getter's cast unboxes that enum, so a value of another type written through the indexer
        /// makes the getter throw InvalidCastException.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState BiddingBoxWindowState { get { return (global::System.Windows.WindowState)this["BiddingBoxWindowState"]; } set { this["BiddingBoxWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double BiddingBoxWindowTop { get { return (double)this["BiddingBoxWindowTop"]; } set { this["BiddingBoxWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("320")]
        public double BiddingBoxWindowWidth { get { return (double)this["BiddingBoxWindowWidth"]; } set { this["BiddingBoxWindowWidth"] = value; } }
        /// <summary>
        /// The bridge table defaults to 1024 wide and 768 high. DealReviewCompare and NewDealWindow
        /// share that size, the largest default here.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("768")]
        public double BridgeTableWindowHeight { get { return (double)this["BridgeTableWindowHeight"]; } set { this["BridgeTableWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double BridgeTableWindowLeft { get { return (double)this["BridgeTableWindowLeft"]; } set { this["BridgeTableWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState BridgeTableWindowState { get { return (global::System.Windows.WindowState)this["BridgeTableWindowState"]; } set { this["BridgeTableWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double BridgeTableWindowTop { get { return (double)this["BridgeTableWindowTop"]; } set { this["BridgeTableWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1024")]
        public double BridgeTableWindowWidth { get { return (double)this["BridgeTableWindowWidth"]; } set { this["BridgeTableWindowWidth"] = value; } }
        /// <summary>
        /// The create-table window defaults to 640 by 480, the same as the player profile window.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("480")]
        public double CreateTableWindowHeight { get { return (double)this["CreateTableWindowHeight"]; } set { this["CreateTableWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double CreateTableWindowLeft { get { return (double)this["CreateTableWindowLeft"]; } set { this["CreateTableWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState CreateTableWindowState { get { return (global::System.Windows.WindowState)this["CreateTableWindowState"]; } set { this["CreateTableWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double CreateTableWindowTop { get { return (double)this["CreateTableWindowTop"]; } set { this["CreateTableWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("640")]
        public double CreateTableWindowWidth { get { return (double)this["CreateTableWindowWidth"]; } set { this["CreateTableWindowWidth"] = value; } }
        /// <summary>
        /// These five names leave out the word Window, as the TableListView group does. The saved
        /// keys are therefore DealReviewCompareHeight and so on, and the key strings must keep this
        /// exact form for saved values to be found.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("768")]
        public double DealReviewCompareHeight { get { return (double)this["DealReviewCompareHeight"]; } set { this["DealReviewCompareHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double DealReviewCompareLeft { get { return (double)this["DealReviewCompareLeft"]; } set { this["DealReviewCompareLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState DealReviewCompareState { get { return (global::System.Windows.WindowState)this["DealReviewCompareState"]; } set { this["DealReviewCompareState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double DealReviewCompareTop { get { return (double)this["DealReviewCompareTop"]; } set { this["DealReviewCompareTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1024")]
        public double DealReviewCompareWidth { get { return (double)this["DealReviewCompareWidth"]; } set { this["DealReviewCompareWidth"] = value; } }
        /// <summary>
        /// The new-deal window defaults to 1024 by 768, the same as the bridge table.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("768")]
        public double NewDealWindowHeight { get { return (double)this["NewDealWindowHeight"]; } set { this["NewDealWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double NewDealWindowLeft { get { return (double)this["NewDealWindowLeft"]; } set { this["NewDealWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState NewDealWindowState { get { return (global::System.Windows.WindowState)this["NewDealWindowState"]; } set { this["NewDealWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double NewDealWindowTop { get { return (double)this["NewDealWindowTop"]; } set { this["NewDealWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1024")]
        public double NewDealWindowWidth { get { return (double)this["NewDealWindowWidth"]; } set { this["NewDealWindowWidth"] = value; } }
        /// <summary>
        /// The player profile window defaults to 640 wide and 480 high.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("480")]
        public double PlayerProfileWindowHeight { get { return (double)this["PlayerProfileWindowHeight"]; } set { this["PlayerProfileWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double PlayerProfileWindowLeft { get { return (double)this["PlayerProfileWindowLeft"]; } set { this["PlayerProfileWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState PlayerProfileWindowState { get { return (global::System.Windows.WindowState)this["PlayerProfileWindowState"]; } set { this["PlayerProfileWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double PlayerProfileWindowTop { get { return (double)this["PlayerProfileWindowTop"]; } set { this["PlayerProfileWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("640")]
        public double PlayerProfileWindowWidth { get { return (double)this["PlayerProfileWindowWidth"]; } set { this["PlayerProfileWindowWidth"] = value; } }
        /// <summary>
        /// The settings window is named Setting, not Settings, in all five keys. Its defaults are
        /// 900 wide and 700 high, the same as the web view window.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("700")]
        public double SettingWindowHeight { get { return (double)this["SettingWindowHeight"]; } set { this["SettingWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double SettingWindowLeft { get { return (double)this["SettingWindowLeft"]; } set { this["SettingWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState SettingWindowState { get { return (global::System.Windows.WindowState)this["SettingWindowState"]; } set { this["SettingWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double SettingWindowTop { get { return (double)this["SettingWindowTop"]; } set { this["SettingWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("900")]
        public double SettingWindowWidth { get { return (double)this["SettingWindowWidth"]; } set { this["SettingWindowWidth"] = value; } }
        /// <summary>
        /// The signals editor defaults to 800 by 600.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("600")]
        public double SignalsEditWindowHeight { get { return (double)this["SignalsEditWindowHeight"]; } set { this["SignalsEditWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double SignalsEditWindowLeft { get { return (double)this["SignalsEditWindowLeft"]; } set { this["SignalsEditWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState SignalsEditWindowState { get { return (global::System.Windows.WindowState)this["SignalsEditWindowState"]; } set { this["SignalsEditWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double SignalsEditWindowTop { get { return (double)this["SignalsEditWindowTop"]; } set { this["SignalsEditWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("800")]
        public double SignalsEditWindowWidth { get { return (double)this["SignalsEditWindowWidth"]; } set { this["SignalsEditWindowWidth"] = value; } }
        /// <summary>
        /// The table list defaults to 900 by 600. Like DealReviewCompare, its keys have no Window
        /// in them.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("600")]
        public double TableListViewHeight { get { return (double)this["TableListViewHeight"]; } set { this["TableListViewHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double TableListViewLeft { get { return (double)this["TableListViewLeft"]; } set { this["TableListViewLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState TableListViewState { get { return (global::System.Windows.WindowState)this["TableListViewState"]; } set { this["TableListViewState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double TableListViewTop { get { return (double)this["TableListViewTop"]; } set { this["TableListViewTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("900")]
        public double TableListViewWidth { get { return (double)this["TableListViewWidth"]; } set { this["TableListViewWidth"] = value; } }
        /// <summary>
        /// The web view window defaults to 900 wide and 700 high.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("700")]
        public double WebViewWindowHeight { get { return (double)this["WebViewWindowHeight"]; } set { this["WebViewWindowHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double WebViewWindowLeft { get { return (double)this["WebViewWindowLeft"]; } set { this["WebViewWindowLeft"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public global::System.Windows.WindowState WebViewWindowState { get { return (global::System.Windows.WindowState)this["WebViewWindowState"]; } set { this["WebViewWindowState"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public double WebViewWindowTop { get { return (double)this["WebViewWindowTop"]; } set { this["WebViewWindowTop"] = value; } }
        [UserScopedSetting, DefaultSettingValue("900")]
        public double WebViewWindowWidth { get { return (double)this["WebViewWindowWidth"]; } set { this["WebViewWindowWidth"] = value; } }
    }
}
