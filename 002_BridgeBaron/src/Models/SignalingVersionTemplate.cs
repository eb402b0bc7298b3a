/*
 * Builds the full, ordered list of SignalViewModel rows that describe a partnership's lead and
 * signaling agreements. Each row is bound by reflection to either a getter/setter method pair or a
 * property on the engine's SignalingAgreements type. GetSignals appends the opening-lead rows
 * against suits itself, then passes the same list to GetLeadsAgainstNT,
 * GetNonLeadConventionSignals and GetAdvanced, setting a group name before each call, so list
 * order is call order. Card choices are SignalItemViewModel entries whose text comes from the
 * shared letter fields and whose values are descending powers of two from 4096 down to 256;
 * enumerated settings use 0-based values instead. Rows that share a method pair are told apart by
 * Index, which is counted from 0 for each pair, so the order of blocks within a pair fixes every
 * row's Index. Nothing is cached: each call builds new view models, collections and reflection
 * lookups.
 */
namespace BridgeBaron.Models
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Threading;
    using System.Reflection;
    using BridgeBaronEngine;
    using BridgeBaron.Types;
    using BridgeBaron.ViewModels;

    /// <summary>
    /// Static and without per-call state; the only members outside code reaches are the letter
    /// fields and GetSignals, and the three private helpers exist only to append their groups to
    /// the list GetSignals passes in.
    /// </summary>
    public static class SignalingVersionTemplate
    {
        /// <summary>
        /// The letter fields are filled by static field initializers from SignalStrings.GetString
        /// before the class's static members are first used. Every card item built below takes its
        /// display text from one of these, so changing a key here relabels that letter in every row
        /// that uses it.
        /// </summary>
        public static string AceLeter = SignalStrings.GetString("A");
        public static string KingLeter = SignalStrings.GetString("K");
        public static string QueenLeter = SignalStrings.GetString("Q");
        public static string JackLeter = SignalStrings.GetString("J");
        /// <summary>
        /// TenLeter is looked up with its own key rather than built from digits, so the ten can
        /// show as a single character or word, depending on what SignalStrings returns for that
        /// key.
        /// </summary>
        public static string TenLeter = SignalStrings.GetString("T");
        public static string NineLeter = SignalStrings.GetString("9");
        public static string EightLeter = SignalStrings.GetString("8");
        public static string SevenLeter = SignalStrings.GetString("7");
        /// <summary>
        /// LowCardLeter is reused for several positions within one row, up to five times in the
        /// all-low rows. In those rows the item text cannot tell the items apart; only their values
        /// (4096, 2048, 1024 and so on) differ.
        /// </summary>
        public static string LowCardLeter = SignalStrings.GetString("x");
        /// <summary>
        /// In every row built here, HighCardLeter appears only in the leading positions, never
        /// after a LowCardLeter item, for example H H x x x but never x H.
        /// </summary>
        public static string HighCardLeter = SignalStrings.GetString("H");

        /// <summary>
        /// Returns a new list on every call and keeps no reference to it. Suit opening-lead rows
        /// and their toggles are appended inline; NT leads, the non-lead conventions and the
        /// advanced settings are appended by the helpers, in that order, at the end.
        /// </summary>
        public static List<SignalViewModel> GetSignals()
        {
            // The single list that every section appends to; the helpers receive this instance, so
            // their rows land after the suit rows in the order they are added.
            var allSignals = new List<SignalViewModel>();

            // engineType is used only for reflection. Every getter, setter and property below is
            // found on it by name with Type.GetMethod or Type.GetProperty, which return null when
            // no public member has that name. Renaming an engine member therefore breaks its rows
            // without any compile error.
            var engineType = typeof(SignalingAgreements);
            string groupName;
            // The getter and setter variables are reassigned when the code moves to a new pair;
            // each row captures whichever pair is current when its constructor runs, so the
            // reassignment must come before that pair's first row.
            MethodInfo leadsAgainstSuitMethodGetter;
            MethodInfo leadsAgainstSuitMethodSetter;
            int rowIndex;
            // items and signal are reassigned for every row. Each block creates a new collection
            // and new item objects, so no two rows share an items list or a SignalItemViewModel
            // instance.
            ObservableCollection<SignalItemViewModel> items;
            SignalViewModel signal;

            #region "Leads against suit"

            // This group name stays in force for all four suit-lead method pairs and for the
            // property toggles after them. It is replaced only just before GetLeadsAgainstNT is
            // called.
            groupName = "LeadsAgainstSuit";
            // First method pair: unbid opening leads against a suit. Every row built until the
            // next reassignment is bound to these two methods and is told apart from its siblings
            // only by Index.
            leadsAgainstSuitMethodGetter = engineType.GetMethod("getChosenUnbidOpeningLeadsAgainstSuit");
            leadsAgainstSuitMethodSetter = engineType.GetMethod("setChosenUnbidOpeningLeadsAgainstSuit");
            // rowIndex counts rows within the current method pair. It is reset to 0 whenever the
            // pair changes, so Index is never a position in allSignals; the suit pairs alone
            // produce several rows with Index 0.
            rowIndex = 0;

            // Each position gets the next lower power of two, starting at 4096: 4096, 2048, 1024,
            // 512, 256. Any subset of a row's items therefore has a unique sum. Here K and T give
            // 4096 + 512 = 4608, and all five give 7936.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(TenLeter, 512),
                new SignalItemViewModel(NineLeter, 256)
            };
            // Index 0 of the unbid opening-lead pair, with HasPlus set. The object initializer
            // assigns Index and HasPlus only after the constructor has returned, so anything the
            // constructor works out from the items, group and methods cannot see either value.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            // allSignals keeps the order of these Add calls; nothing in this class sorts or
            // regroups it afterwards.
            allSignals.Add(signal);
            // The increment comes after each Add so that the next block gets the next Index.
            // Moving a block changes its own Index and that of every row between its old and new
            // places within this pair.
            rowIndex++;

            // A three-item row: its values stop at 1024, so 512 and 256 are not used, and the sum
            // of all three items is 4096 + 2048 + 1024 = 7168.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 1. HasPlus is not assigned, so it keeps whatever value SignalViewModel starts
            // with; only the rows that set it explicitly differ.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // Same leading cards as Index 1 with one LowCardLeter item added at 512. Many rows in
            // this pair come in such couples: a short holding without HasPlus, then the same cards
            // plus a low card with HasPlus.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 2, the four-item partner of Index 1, with HasPlus set.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            // Index 3: K, Q and T at 4096, 2048 and 1024; no HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 4 adds LowCardLeter at 512 to the Index 3 cards and sets HasPlus, following
            // the same short/extended couple pattern.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 5: Q, J and 9; its four-item partner with a low card follows at Index 6.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 6, the Q J 9 x row, with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            // Index 7: J, T and 8. EightLeter appears here for the first time in this pair.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // Two items sit on one source line here; collection initializer entries are added in
            // written order whatever the line layout, so J is still 4096 and T still 2048.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 8, J T 8 plus a low card, with HasPlus. This closes the run of couples that
            // began at Index 1.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            // From here to Index 16 every row has exactly two items, so only 4096 and 2048 are
            // used, and the sum of both items is 6144.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048)
            };
            // Index 9: A and K. The first two-item row of this pair.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
               new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048)
            };
            // Index 10: K and Q.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048)
            };
            // Index 11: Q and J; no HasPlus, like every two-item row in this pair.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048)
            };
            // Index 12: J and T.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048)
            };
            // Index 13: T and 9.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // Both items show LowCardLeter, so the two entries look the same on screen; they
            // differ only in value, 4096 for the first and 2048 for the second.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048)
            };
            // Index 14, the two-low-card row.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // HighCardLeter first and LowCardLeter second: a generic high card followed by a
            // generic low one, with values 4096 and 2048.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048)
            };
            // Index 15: H then x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // Two HighCardLeter items, again told apart only by their values 4096 and 2048.
            items = new ObservableCollection<SignalItemViewModel>
            {
               new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048)
            };
            // Index 16: H H. The last two-item row in this pair.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // Five items using all five values; the full sum is 4096 + 2048 + 1024 + 512 + 256 =
            // 7936, and the two trailing LowCardLeter entries hold 512 and 256.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 17: A K Q x x with HasPlus. The following rows shorten this holding by one low
            // card at a time.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 18: A K Q x, one low card fewer than Index 17, without HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024)
            };
            // Index 19: bare A K Q, no low cards.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 20: A K followed by three low cards at 1024, 512 and 256, with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 21: A K x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 22: A K x. The A K run ends with the shortest holding, as the A K Q run does.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 23: K Q x, a three-item row that still sets HasPlus, so HasPlus does not
            // follow from item count alone.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 24: Q J x, also three items with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 25: J T followed by three low cards, with HasPlus. Indexes 25 to 27 share a
            // shape: two named cards, then three lows.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 26: T 9 x x x with HasPlus. The missing spaces between constructor arguments
            // on this line do not change the call.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items,groupName,leadsAgainstSuitMethodGetter,leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 27: 9 8 x x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 28: J T x x without HasPlus, the four-card form of Index 25.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 29: T 9 x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 30: 9 8 x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 31: J T x, the three-card form; Indexes 31 to 33 repeat the 25-to-27 sequence
            // with one low card.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 32: T 9 x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 33: 9 8 x. The last of the three-length sequence.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 34: K J T x with HasPlus; Indexes 34 to 36 are four-item holdings with a gap
            // below the top card.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 35: Q T 9 x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 36: K T 9 x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            // Index 37: K J T without the low card and without HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 38: Q T 9.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 39: K T 9.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // Five items are written two per line here; order, and so the values from 4096 down to
            // 256, follows the written sequence A, 9, 8, x, x.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096), new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024), new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 40: A 9 8 x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 41: K 9 8 x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 42: A 9 8 x without HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 43: K 9 8 x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            // T followed by four LowCardLeter entries; the four low cards carry 2048, 1024, 512
            // and 256, so the T alone holds 4096.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 44: T x x x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 45: T x x x, without HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 46: T x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 47: 9 x x. The nine-led rows run from shortest to longest, unlike the T rows
            // just above.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 48: 9 x x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 49: 9 x x x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items,groupName,leadsAgainstSuitMethodGetter,leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024)
            };
            // Index 50: A Q J with HasPlus. Indexes 50 to 52 are three-item rows that all set
            // HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            // Index 51: A J T with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 52: A T 9 with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            // Index 53: A 9 8 without HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            // Index 54: K 9 8.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 55: A x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 56: H x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 57: three LowCardLeter items, distinct only by value.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 58: four low cards; no HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 59: five low cards using every value from 4096 to 256, with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 60: A x x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 61: H x x x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 62: H H x x x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 63: H x x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 64: H H x x.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 65, H H x: the last row bound to the unbid opening-lead pair.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            // No increment follows the last row of a pair: the value would be discarded, because
            // rowIndex is set back to 0 for the next pair.
            allSignals.Add(signal);

            // >>>

            leadsAgainstSuitMethodGetter = engineType.GetMethod("getChosenUnbidLaterLeadsAgainstSuit");
            // Second pair: unbid later leads. groupName is not changed, so these rows still carry
            // the suit-leads group.
            leadsAgainstSuitMethodSetter = engineType.GetMethod("setChosenUnbidLaterLeadsAgainstSuit");
            // Reset for the new pair; without it the three later-lead rows would get Index 66 to
            // 68.
            rowIndex = 0;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024)
            };
            // Index 0 of the later-lead pair. It shares Index 0 with the first opening-lead row,
            // which is harmless because the two rows are bound to different methods.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 1: A K x with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048)
            };
            // Index 2, K Q, the last later-lead row; no increment follows.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);

            // >>>

            leadsAgainstSuitMethodGetter = engineType.GetMethod("getChosenPdSuitOpeningLeadsAgainstSuit");
            // Third pair: opening leads in partner's suit. It gets five rows, Index 0 to 4.
            leadsAgainstSuitMethodSetter = engineType.GetMethod("setChosenPdSuitOpeningLeadsAgainstSuit");
            rowIndex = 0;

            // Only the item values distinguish these three LowCardLeter entries: 4096, 2048 and
            // 1024.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 0: three low cards, no HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 1: four low cards, no HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 2: five low cards, the only all-low row in this pair that sets HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024)
            };
            // Index 3: A K Q with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 4: A K x with HasPlus; the last row of this pair.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);

            // >>>

            leadsAgainstSuitMethodGetter = engineType.GetMethod("getChosenBothSuitOpeningLeadsAgainstSuit");
            // Fourth pair: opening leads in a suit both sides have bid. Its five rows repeat the
            // partner's-suit rows card for card, with the same HasPlus settings, but they are
            // bound to these methods instead.
            leadsAgainstSuitMethodSetter = engineType.GetMethod("setChosenBothSuitOpeningLeadsAgainstSuit");
            rowIndex = 0;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 0: three low cards.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 1: four low cards.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Index 2: five low cards with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024)
            };
            // Index 3: A K Q with HasPlus.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);
            rowIndex++;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Index 4: A K x with HasPlus. This is the last method-bound row before the property
            // toggles.
            signal = new SignalViewModel(BridgeBaron.ViewModels.SignalViewModel.SignalType.MultiSelect, items, groupName, leadsAgainstSuitMethodGetter, leadsAgainstSuitMethodSetter) { Index = rowIndex, HasPlus = true };
            allSignals.Add(signal);

            #region "Ruffs and Discards"

            // From here on, rows are bound to a single property rather than a method pair. They
            // use the (group, property) constructor, take their label from Text, and have no items
            // and no Index.
            var propInfo = engineType.GetProperty("RusinowLeadsAreOnVsSuit");
            // Text is a resource key looked up through SignalStrings; the property name and the
            // label key are chosen separately, so each must be kept in step with its own source.
            signal = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("Rusinow") };
            allSignals.Add(signal);

            // The property names follow no single pattern (RusinowLeadsAreOnVsSuit against
            // JournalistLeadsVsSuitAreOn), so each name must be copied exactly; a near miss makes
            // GetProperty return null.
            propInfo = engineType.GetProperty("JournalistLeadsVsSuitAreOn");
            signal = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("JOURNALIST") };
            allSignals.Add(signal);

            // Still in the suit-leads group: these toggles appear after the last suit-lead pair's
            // rows and before any NT row.
            propInfo = engineType.GetProperty("ZeroOrTwoHigherLeadsVsSuitAreOn");
            signal = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("ZERO_OR_TWO_HIGHER") };
            allSignals.Add(signal);

            propInfo = engineType.GetProperty("MudLeadsVsSuitAreOn");
            signal = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("MUD") };
            allSignals.Add(signal);

            // The same label keys (JOURNALIST, ZERO_OR_TWO_HIGHER, MUD, THIRDFIFTH, FOURTH) are
            // reused by the NT toggles, but each is bound to a different property here.
            propInfo = engineType.GetProperty("ThirdFifthLeadsVsSuitAreOn");
            signal = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("THIRDFIFTH") };
            allSignals.Add(signal);

            propInfo = engineType.GetProperty("FourthBestLeadsVsSuitAreOn");
            // Last suit-lead row. After it, the closing region markers end both the toggle region
            // and the enclosing suit region.
            signal = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("FOURTH") };
            allSignals.Add(signal);

            #endregion
            #endregion
            #region "Leads against NT"
            // The group name is changed before the helper call because the helper stamps every row
            // it builds with the name it is given.
            groupName = "LeadsAgainstNT";
            // The helper appends to allSignals in place and returns nothing; its rows follow the
            // suit toggles.
            GetLeadsAgainstNT(engineType, groupName, allSignals);
            #endregion
            #region "Conventions"
            // The group key is passed exactly as written here. Any code that looks rows up by
            // group must use this same spelling.
            groupName = "NonLeadConverntionSignals";
            // Appends the enumerated carding settings and three method-bound rows.
            GetNonLeadConventionSignals(engineType, groupName, allSignals);
            #endregion
            #region "Advanced"

            groupName = "Advanced";
            // Called last, so the advanced rows are always at the end of the returned list.
            GetAdvanced(engineType, groupName, allSignals);
            #endregion
            // The list now holds the suit rows, NT rows, convention rows and advanced rows, in
            // that order.
            return allSignals;
        }

        /// <summary>
        /// Appends the advanced rows. First come four Denom rows and two IntEnum rows, each bound
        /// to one engine property. Then come single-option rows bound to five getter/setter pairs,
        /// each pair addressed by hand-chosen, non-contiguous Index values rather than a running
        /// counter.
        /// </summary>
        private static void GetAdvanced(Type engineType, string groupName, List<SignalViewModel> signals)
        {
            SignalViewModel signal;
            ObservableCollection<SignalItemViewModel> itemList;
            // Each property-bound row here is built from this propInfo plus a fresh item list;
            // propInfo is reassigned before each new row.
            var propInfo = engineType.GetProperty("GeneralCase_WeakestSufficientHoldingHeadedByAceForEncouragingDiscard");
            // Denom applies to the first four rows only; signalType is switched to IntEnum before
            // the fifth.
            var signalType = SignalViewModel.SignalType.Denom;

            // Denom options use the same descending powers of two as the card rows: 4096, 2048,
            // 1024.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("JustTheAce"), 4096),
                new SignalItemViewModel(SignalStrings.GetString("AQOrBetter"), 2048),
                new SignalItemViewModel(SignalStrings.GetString("AKOrBetter"), 1024)
            };
            // This four-argument constructor binds the items to a property instead of a method
            // pair, and the row's label comes from Text rather than from the items.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("ToMakeAnEcouragingDiscardInSuitAce") };
            signals.Add(signal);

            // Unlike the ace row, the king row has a fourth option, NEVER, at 512.
            propInfo = engineType.GetProperty("GeneralCase_WeakestSufficientHoldingHeadedByKingForEncouragingDiscard");
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("JustTheKing"), 4096),
                new SignalItemViewModel(SignalStrings.GetString("KJOrBetter"), 2048),
                new SignalItemViewModel(SignalStrings.GetString("KQOrBetter"), 1024),
                new SignalItemViewModel(SignalStrings.GetString("NEVER"), 512)
            };
            // Second Denom row; its label key names the king case, matching the property name.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("ToMakeAnEcouragingDiscardInSuitKing") };
            signals.Add(signal);

            // Same four-option shape as the king row: three thresholds, then NEVER at 512.
            propInfo = engineType.GetProperty("GeneralCase_WeakestSufficientHoldingHeadedByQueenForEncouragingDiscard");
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("JustTheQueen"), 4096),
                new SignalItemViewModel(SignalStrings.GetString("Q10OrBetter"), 2048),
                new SignalItemViewModel(SignalStrings.GetString("QJOrBetter"), 1024),
                new SignalItemViewModel(SignalStrings.GetString("NEVER"), 512)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("ToMakeAnEcouragingDiscardInSuitQueen") };
            signals.Add(signal);

            // Five options, so all values from 4096 to 256 are used; NEVER takes the last one,
            // 256.
            propInfo = engineType.GetProperty("GeneralCase_ThirdHandPdSpotAgainstNTDummyMaximumRankForCountSignal");
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("Always"), 4096),
                new SignalItemViewModel(SignalStrings.GetString("IfDummyWinsWithKingOrLower"), 2048),
                new SignalItemViewModel(SignalStrings.GetString("IfDummyWinsWithQueenOrLower"), 1024),
                new SignalItemViewModel(SignalStrings.GetString("IfDummyWinsWithJackOrLower"), 512),
                new SignalItemViewModel(SignalStrings.GetString("NEVER"), 256)
            };
            // Last Denom row; signalType is changed immediately after it.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("WhenDummyCapturesPartnerOpeningLeadNTNoBeat") };
            signals.Add(signal);

            // From here the options use consecutive integers starting at 0, not powers of two, so
            // option values can no longer be summed without ambiguity.
            signalType = SignalViewModel.SignalType.IntEnum;
            propInfo = engineType.GetProperty("GeneralCase_SecondHandRequireHonorFromTouchingHonors");
            // Values run 0 to 3 in list order; adding an option in the middle would renumber every
            // option after it.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("NEVER"), 0),
                new SignalItemViewModel(SignalStrings.GetString("WithFourHonorSequence"), 1),
                new SignalItemViewModel(SignalStrings.GetString("WithFourOrThreeDeclarerNotLong"), 2),
                new SignalItemViewModel(SignalStrings.GetString("WithThreeHonorQequence"), 3)
            };
            // Built with the IntEnum signalType but the same property-binding constructor as the
            // Denom rows.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("RequireHonorPlayFromSecondHand") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_SecondHandPlayFromTouchingHonors");
            // Three options valued 0, 1 and 2.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("LowestEquivalent"), 0),
                new SignalItemViewModel(SignalStrings.GetString("HighestEquivalent"), 1),
                new SignalItemViewModel(SignalStrings.GetString("HighestExceptLowestFromKQPlus"), 2)
            };
            // Last property-bound row in this method; everything after it is bound to method
            // pairs.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("SecondHandPlayFromTouchingHonors") };
            signals.Add(signal);

            // Next Group

            MethodInfo methodGetter, methodSetter;

            // Suit-preference pair. Its rows use the (group, getter, setter) constructor with no
            // items, and each row is addressed only by the Index set below.
            methodGetter = engineType.GetMethod("getChosenSuitPreferenceAgreements");
            methodSetter = engineType.GetMethod("setChosenSuitPreferenceAgreements");

            // Index values are set by hand in this method rather than incremented, so they can
            // skip numbers.
            int rowIndex = 0;
            // Index is assigned in the initializer after construction, as in the card rows.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("SuitPreferenceOpeningLeadWithLikelyRuff"),
                Index = rowIndex
            }
            ;
            signals.Add(signal);

            // Index 1 of the suit-preference pair.
            rowIndex = 1;
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("SuitPreferenceLeadingPartnerHasShownRuff"),
                Index = rowIndex
            }
            ;
            signals.Add(signal);

            rowIndex = 2;
            // Index 2.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter) { Text = SignalStrings.GetString("SuitPreferenceReturningPartnerLikelySingleton"), Index = rowIndex };
            signals.Add(signal);
            // The Index jumps from 2 to 9: no rows for 3 through 8 of this pair are built here.
            rowIndex = 9;
            // Index 9.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter) { Text = SignalStrings.GetString("SuitPreferenceSpotCardAtTrick2AfterLeadAK"), Index = rowIndex };
            signals.Add(signal);

            rowIndex = 10;
            // Index 10.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter) { Text = SignalStrings.GetString("SuitPreferenceDrivingOutDeclarerNotrumpStopper"), Index = rowIndex };
            signals.Add(signal);

            rowIndex = 11;
            // Index 11.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter) { Text = SignalStrings.GetString("SuitPreferenceSpotCardOpeningLeadSevenCard"), Index = rowIndex };
            signals.Add(signal);

            rowIndex = 12;
            // Index 12.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("SuitPreferenceNewSuitPartnerLikelyRuff"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 13;
            // Index 13, the last suit-preference row.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("SuitPreferenceMiddleSpotCard"),
                Index = rowIndex
            };
            signals.Add(signal);

            #region
            // Special opening-leads pair. This method builds its Index 0 and 1;
            // GetNonLeadConventionSignals builds Index 2 of the same pair, so together the three
            // rows cover 0 to 2 without overlap.
            methodGetter = engineType.GetMethod("getChosenSpecialOpeningLeads");
            methodSetter = engineType.GetMethod("setChosenSpecialOpeningLeads");

            rowIndex = 0;
            // Index 0.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("AllowLeadHighSpot10xxx"),
                Index = rowIndex
            }
            ;
            signals.Add(signal);

            rowIndex = 1;
            // Index 1.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("AllowLeadHighSpotxxxxxPlus"),
                Index = rowIndex
            };
            signals.Add(signal);
            #endregion

            #region
            // Special later-leads pair, with four contiguous rows, Index 0 to 3.
            methodGetter = engineType.GetMethod("getChosenSpecialLaterLeads");
            methodSetter = engineType.GetMethod("setChosenSpecialLaterLeads");

            rowIndex = 0;
            // Index 0 of the later-leads pair; its label key names a suit case while the next
            // three name NT cases.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("AllowLeadLowSpotAxPlusAgainstSuit"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 1;
            // Index 1.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("FollowLeadKingFromKQJ9PlusAgainstNTLaterJack"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 2;
            // Index 2.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("FollowLeadQueenFromQJ108PlusAgainstNTLaterTen"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 3;
            // Index 3: the last row of this pair.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("FollowLeadQueenFromQJ10PlusAgainstNTLaterTen"),
                Index = rowIndex
            };
            signals.Add(signal);
            #endregion

            #region
            // Third-hand pair, with sparse Index values: 0, 1, 3, 13 and 19.
            methodGetter = engineType.GetMethod("getChosenThirdHandAgreements");
            methodSetter = engineType.GetMethod("setChosenThirdHandAgreements");

            rowIndex = 0;
            // Index 0.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("FromAKBareThirdHandAceFirst"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 1;
            // Index 1.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("FromKQBareThirdHandKingFirst"),
                Index = rowIndex
            };
            signals.Add(signal);

            // Index 3; Index 2 is skipped.
            rowIndex = 3;
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("PlayHighestFourCardSequenceAfterDummyNoWin"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 13;
            // Index 13.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("PlayHighestFourCardSequenceBeforeDummyNoWin"),
                Index = rowIndex
            };
            signals.Add(signal);

            rowIndex = 19;
            // Index 19, the highest Index set anywhere in this method.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("GiveCountPartnerLeadsQueenFromAKQ"),
                Index = rowIndex
            };
            signals.Add(signal);
            #endregion

            #region
            // Discarding pair. This method builds only its Index 2, while
            // GetNonLeadConventionSignals builds Index 3 and 7 of the same pair.
            methodGetter = engineType.GetMethod("getChosenDiscardingAgreements");
            methodSetter = engineType.GetMethod("setChosenDiscardingAgreements");

            rowIndex = 2;
            // Index 2 of the discarding pair: the last row this method appends.
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("DiscardHighestFourCardSequence"),
                Index = rowIndex
            }
            ;
            signals.Add(signal);
            #endregion
        }

        /// <summary>
        /// Appends the NT lead rows for five method pairs (unbid opening, partner's suit, both
        /// sides' suit, opponents' suit, unbid later), with the NT property toggles between the
        /// third and fourth pairs. Every card row here is MultiSelect, and Index restarts at 0 for
        /// each pair.
        /// </summary>
        private static void GetLeadsAgainstNT(Type engineType, string groupName, List<SignalViewModel> signals)
        {
            // First NT pair: unbid opening leads.
            var leadsAgainstNotrumpMethodGetter = engineType.GetMethod("getChosenUnbidOpeningLeadsAgainstNotrump");
            var leadsAgainstNotrumpMethodSetter = engineType.GetMethod("setChosenUnbidOpeningLeadsAgainstNotrump");
            // A single MultiSelect type is reused for every card row in this method, unlike
            // GetSignals, which names the type in each constructor call.
            var ratingType = SignalViewModel.SignalType.MultiSelect;
            // Declared with var, so it is an int like the counter in GetSignals.
            var rowIndex = 0;

            // K Q T 9 at 4096, 2048, 1024 and 512; 256 is unused in four-item rows.
            var items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 0 of the NT unbid opening pair, with HasPlus.
            SignalViewModel signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            // Here the increment comes before each new block rather than after each Add. The Index
            // sequence is the same, 0, 1, 2 and so on, but a block added at the end needs its own
            // increment in front of it.
            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 1: A K T 9 with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 2: A Q T 9 with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024),
                new SignalItemViewModel(TenLeter, 512)
            };
            // Index 3: A K Q T with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(TenLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(TenLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            // K Q J in three items, at 4096, 2048 and 1024.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024)
            };
            // Index 9: the first row in this pair without HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            // Index 10: Q J T.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 11: J T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024)
            };
            // Index 12: A K Q, a three-item row that sets HasPlus again.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 13: K Q J x with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            // T 9 8 is only three items yet still sets HasPlus, unlike Index 9 to 11.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            // Index 16: T 9 8 with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            // SevenLeter appears here for the first time anywhere in this class, at 1024.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(SevenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 21: T 9 7 x with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Five items, so 256 is used by the second low card.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // A four-item row without HasPlus; from here the pair alternates between HasPlus and
            // plain rows with no fixed rule by length.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // K T 9 x, also without HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Q T 9 x goes back to HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Two named cards followed by three lows; the lows hold 1024, 512 and 256.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // 9 followed by four lows, with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // The four-card forms of the long rows above, without HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // A K x x x with HasPlus; the rows that follow switch the top two cards.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // A K x x, the four-card form, without HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Four LowCardLeter items with nothing but their values to tell them apart.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // Five low cards with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            // Three HighCardLeter items then two lows; the highs take 4096, 2048 and 1024.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(HighCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512),
                new SignalItemViewModel(LowCardLeter, 256)
            };
            // H H H x x with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048),
                new SignalItemViewModel(HighCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // H H H x: the last of the high/low shape rows.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024)
            };
            // A K J in three items, without HasPlus; the three-item rows from here on do not set
            // it.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(SevenLeter, 1024)
            };
            // T 8 7: the only row in this pair that leads with two cards skipping a rank below the
            // ten.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(EightLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(NineLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Three-item forms of the T 9 and 9 8 rows, each ending in one low card.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(EightLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(TenLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(NineLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // A K x: the three-item rows from here end in one LowCardLeter at 1024.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // Three low cards.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            // H x x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            // From here the rows have two items, using only 4096 and 2048.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048)
            };
            // A K.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // J T.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048)
            };
            // Two low cards, distinct only by value.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // H x.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // H H: the last row of the NT unbid opening pair; no increment follows, because the
            // next pair resets rowIndex.
            signals.Add(signal);


            // >>>

            leadsAgainstNotrumpMethodGetter = engineType.GetMethod("getChosenPdSuitOpeningLeadsAgainstNotrump");
            // NT partner's-suit pair: seven rows, Index 0 to 6, none with HasPlus.
            leadsAgainstNotrumpMethodSetter = engineType.GetMethod("setChosenPdSuitOpeningLeadsAgainstNotrump");
            // The reset makes this pair's first row Index 0 again.
            rowIndex = 0;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 0: three low cards.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 1: H x x.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 2: A K.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(JackLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 3: J T.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 4: two low cards.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 5: H x.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(HighCardLeter, 2048)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 6: H H. This is the last partner's-suit row.
            signals.Add(signal);

            // >>>

            leadsAgainstNotrumpMethodGetter = engineType.GetMethod("getChosenBothSuitOpeningLeadsAgainstNotrump");
            // NT pair for a suit both sides have bid: four rows, Index 0 to 3.
            leadsAgainstNotrumpMethodSetter = engineType.GetMethod("setChosenBothSuitOpeningLeadsAgainstNotrump");
            rowIndex = 0;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 0: three low cards.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(LowCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 1: four low cards.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            // Index 2: H x x.
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(HighCardLeter, 4096),
                new SignalItemViewModel(LowCardLeter, 2048),
                new SignalItemViewModel(LowCardLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 3: H x x x, the only row in this pair with HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            #region "Ruff and Discards"

            // NT toggles, each bound to one property with a Text label. A second variable,
            // signal2, is used for these rows, while signal keeps the last card row.
            var propInfo = engineType.GetProperty("JournalistLeadsAreOnVsNt");
            // The label keys match those of the suit toggles, but the properties are the NT ones.
            var signal2 = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("JOURNALIST") };
            signals.Add(signal2);

            // The property-name suffixes are mixed (VsNt and VsNT), so each name must be copied
            // exactly for GetProperty to find it.
            propInfo = engineType.GetProperty("ZeroOrTwoHigherLeadsAreOnVsNT");
            signal2 = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("ZERO_OR_TWO_HIGHER") };
            signals.Add(signal2);

            propInfo = engineType.GetProperty("MudLeadsAreOnVsNt");
            signal2 = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("MUD") };
            signals.Add(signal2);

            propInfo = engineType.GetProperty("ThirdFifthLeadsAreOnVsNt");
            signal2 = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("THIRDFIFTH") };
            signals.Add(signal2);

            propInfo = engineType.GetProperty("FourthBestLeadsAreOnVsNt");
            signal2 = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("FOURTH") };
            signals.Add(signal2);

            // This set adds a LOWEST toggle that the suit toggles lack, and it has no Rusinow
            // entry.
            propInfo = engineType.GetProperty("LowestLeadsAreOnVsNt");
            signal2 = new SignalViewModel(groupName, propInfo) { Text = SignalStrings.GetString("LOWEST") };
            signals.Add(signal2);
            #endregion

            // >>>

            leadsAgainstNotrumpMethodGetter = engineType.GetMethod("getChosenOppSuitOpeningLeadsAgainstNotrump");
            // NT opponents'-suit pair. Every one of its 28 rows, Index 0 to 27, has exactly four
            // items and sets HasPlus.
            leadsAgainstNotrumpMethodSetter = engineType.GetMethod("setChosenOppSuitOpeningLeadsAgainstNotrump");
            // The reset happens after the toggles; the toggles do not use rowIndex.
            rowIndex = 0;

            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(TenLeter, 512)
            };
            // Index 0: K Q J T.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 1: K Q J 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 2: K Q T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 3: Q J T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 4: Q J T 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 5: Q J 9 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 6: K J T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 7: K J T 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(NineLeter, 512)
            };
            // Index 8: A J T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 9: A J T 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 10: A T 9 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            // The seven sits at 512 here: the fourth position, not the third as in the earlier T 9
            // 7 x row.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(SevenLeter, 512)
            };
            // Index 11: A T 9 7.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 12: K T 9 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(SevenLeter, 512)
            };
            // Index 13: K T 9 7.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(EightLeter, 512)
            };
            // Index 14: Q T 9 8.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(SevenLeter, 512)
            };
            // Index 15: Q T 9 7.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(JackLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 16: K Q J x. From here to Index 24 each row ends in one LowCardLeter at 512.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(QueenLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 17: K Q T x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 18: Q J T x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 19: Q J 9 x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 20: A J T x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 21: K J T x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 22: A T 9 x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 23: K T 9 x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 24: Q T 9 x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024),
                new SignalItemViewModel(JackLeter, 512)
            };
            // Index 25: A K Q J.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024),
                new SignalItemViewModel(TenLeter, 512)
            };
            // Index 26: A K Q T.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(KingLeter, 2048),
                new SignalItemViewModel(QueenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            // Index 27: A K Q x, the last opponents'-suit row.
            signals.Add(signal);


            // >>>

            leadsAgainstNotrumpMethodGetter = engineType.GetMethod("getChosenUnbidLaterLeadsAgainstNotrump");
            // NT unbid later-leads pair: ten rows, Index 0 to 9. The first five have four items
            // and HasPlus; the last five have three items and no HasPlus.
            leadsAgainstNotrumpMethodSetter = engineType.GetMethod("setChosenUnbidLaterLeadsAgainstNotrump");
            rowIndex = 0;

            // The comma after the last entry is allowed in a C# collection initializer and adds no
            // item; the row still has four items.
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter,512),
            };
            // Index 0: A J T x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 1: K J T x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 2: A T 9 x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 3: K T 9 x.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024),
                new SignalItemViewModel(LowCardLeter, 512)
            };
            // Index 4: Q T 9 x, the last four-item row of this pair.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex, HasPlus = true };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            // Index 5: A J T, the three-item form of Index 0, without HasPlus.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(JackLeter, 2048),
                new SignalItemViewModel(TenLeter, 1024)
            };
            // Index 6: K J T.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(AceLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 7: A T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(KingLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 8: K T 9.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);

            rowIndex++;
            items = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(QueenLeter, 4096),
                new SignalItemViewModel(TenLeter, 2048),
                new SignalItemViewModel(NineLeter, 1024)
            };
            // Index 9: Q T 9. This is the last row this method appends.
            signal = new SignalViewModel(ratingType, items, groupName, leadsAgainstNotrumpMethodGetter, leadsAgainstNotrumpMethodSetter) { Index = rowIndex };
            signals.Add(signal);
        }

        /// <summary>
        /// Appends the general carding settings, mostly IntEnum rows bound to one property each
        /// with 0-based option values, then one special-opening-leads row and two discarding rows
        /// that share method pairs with GetAdvanced.
        /// </summary>
        private static void GetNonLeadConventionSignals(Type engineType, string groupName, List<SignalViewModel> signals)
        {
            SignalViewModel signal;
            ObservableCollection<SignalItemViewModel> itemList;
            // Every property-bound row in this method uses IntEnum; signalType is never changed
            // here.
            var propInfo = engineType.GetProperty("GeneralCase_PrimaryPartnersLead");
            var signalType = SignalViewModel.SignalType.IntEnum;

            // Option values are consecutive integers from 0 in list order.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("NONE"), 0),
                new SignalItemViewModel(SignalStrings.GetString("ATTITUDE"), 1),
                new SignalItemViewModel(SignalStrings.GetString("COUNT"), 2)
            };
            // The label key is separate from the option keys; both are looked up through
            // SignalStrings.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("PSPL") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_CardingPartnersLead");
            // Three options, 0 to 2.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("HE"), 0),
                new SignalItemViewModel(SignalStrings.GetString("LE"), 1),
                new SignalItemViewModel(SignalStrings.GetString("OE"), 2)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("CPL") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_CardingCountPartnersLead");
            // A two-option setting, 0 and 1.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("HLSE"), 0),
                new SignalItemViewModel(SignalStrings.GetString("HLSO"), 1)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("CCPL") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_CardingCountDiscard");
            // Same two options as the partner's-lead count row, in a new collection bound to a
            // different property.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("HLSE"), 0),
                new SignalItemViewModel(SignalStrings.GetString("HLSO"), 1)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("CCD") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_PrimaryDiscard");
            // Seven options, 0 to 6; this is the longest option list in the class.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("IRRELEVANT"), 0),
                new SignalItemViewModel(SignalStrings.GetString("ATTITUDE_HL"), 1),
                new SignalItemViewModel(SignalStrings.GetString("ATTITUDE_LH"), 2),
                new SignalItemViewModel(SignalStrings.GetString("COUNT"), 3),
                new SignalItemViewModel(SignalStrings.GetString("ATTITUDE_OE"), 4),
                new SignalItemViewModel(SignalStrings.GetString("LAVINTHAL"), 5),
                new SignalItemViewModel(SignalStrings.GetString("RevolvingAttwood"), 6)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("PrimaryDiscardIsGenerally") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_AgainstSuitSignalCountToOpponentLead");
            // The suit row and the NT row that follows use identical option lists, each in its own
            // collection.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("AICU"), 0),
                new SignalItemViewModel(SignalStrings.GetString("WhenDummyHasLongSuit"), 1),
                new SignalItemViewModel(SignalStrings.GetString("NEVER"), 2)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("CSOLS") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_AgainstNTSignalCountToOpponentLead");
            // Same options as the suit row, bound to the NT property.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("AICU"), 0),
                new SignalItemViewModel(SignalStrings.GetString("WhenDummyHasLongSuit"), 1),
                new SignalItemViewModel(SignalStrings.GetString("NEVER"), 2)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("CSOLNT") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_SmithSignalByLeader");
            // The leader row and the leader's-partner row both offer the same three options.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("NONE"), 0),
                new SignalItemViewModel(SignalStrings.GetString("HLFS"), 1),
                new SignalItemViewModel(SignalStrings.GetString("LHFS"), 2)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("SSL") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_SmithSignalByLeadersPartner");
            // A separate collection with the same three options, bound to the leader's-partner
            // property.
            itemList = new ObservableCollection<SignalItemViewModel>
            {
                new SignalItemViewModel(SignalStrings.GetString("NONE"), 0),
                new SignalItemViewModel(SignalStrings.GetString("HLFS"), 1),
                new SignalItemViewModel(SignalStrings.GetString("LHFS"), 2)
            };
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("SSLP") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_TrumpParityToOpponentLead");
            // The list is built with Add calls instead of an initializer; the result is the same,
            // with values 0 to 4 in order.
            itemList = new ObservableCollection<SignalItemViewModel>();
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("NONE"), 0));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HL13PLUS"), 1));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HLOTL"), 2));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HLETL"), 3));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("VINJE"), 4));
            // Bound to the opponent-lead trump-parity property.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("TPOL") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_TrumpParityWhenRuffing");
            // A fresh list with the same five options, so this row does not share item objects
            // with the previous one.
            itemList = new ObservableCollection<SignalItemViewModel>();
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("NONE"), 0));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HL13PLUS"), 1));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HLOTL"), 2));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HLETL"), 3));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("VINJE"), 4));
            // Bound to the ruffing trump-parity property.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("TPR") };
            signals.Add(signal);

            propInfo = engineType.GetProperty("GeneralCase_TrumpParityWhenLeading");
            // A third copy of the five trump-parity options.
            itemList = new ObservableCollection<SignalItemViewModel>();
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("NONE"), 0));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HL13PLUS"), 1));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HLOTL"), 2));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("HLETL"), 3));
            itemList.Add(new SignalItemViewModel(SignalStrings.GetString("VINJE"), 4));
            // Bound to the leading trump-parity property.
            signal = new SignalViewModel(signalType, itemList, groupName, propInfo) { Text = SignalStrings.GetString("TPL") };
            signals.Add(signal);

            #region
            // The same special-opening-leads pair that GetAdvanced uses for Index 0 and 1; this
            // method supplies Index 2.
            var methodGetter = engineType.GetMethod("getChosenSpecialOpeningLeads");
            var methodSetter = engineType.GetMethod("setChosenSpecialOpeningLeads");

            // Set by hand rather than counted: 2 must not clash with the two Index values
            // GetAdvanced gives this pair.
            int rowIndex = 2;
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("LeadKFromAKxPlusFiveLevelOrHigher"),
                Index = rowIndex
            }
            ;
            signals.Add(signal);
            #endregion
            // Next Group


            methodGetter = engineType.GetMethod("getChosenDiscardingAgreements");
            // The same discarding pair that GetAdvanced binds at Index 2; this method binds Index
            // 3 and 7.
            methodSetter = engineType.GetMethod("setChosenDiscardingAgreements");

            // Index 3 of the discarding pair.
            rowIndex = 3;
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("WhenDiscardingSignalWithHighestEquivalent"),
                Index = rowIndex
            };
            signals.Add(signal);

            // Index 7 of the discarding pair. Indexes 4 to 6 are not built in this method.
            rowIndex = 7;
            signal = new SignalViewModel(groupName, methodGetter, methodSetter)
            {
                Text = SignalStrings.GetString("AllowDeceptiveSignals"),
                Index = rowIndex
            }
            ;
            // The last row this method appends; GetAdvanced's rows follow it in the list.
            signals.Add(signal);
        }

    }
}
