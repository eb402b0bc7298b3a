// Stand-in for the native engine's bidding convention card (CBiddingConventionCard) and the
// partnership's card-play agreements (sPairProfile). A card keeps a value per slot and its locked
// slots; slots and values are known by name (the map below; names first met in a file or call join
// it). Cards and profiles are text files, one name=value line each ('*' before a slot locks it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

public enum eBiddingConventionCardValue { Off = 0, On = 1, NotApplicable = 2 }

public enum eBiddingConventionCardSlot { }

public enum eOpeningLeadStyle { None, Journalist, Rusinow, ZeroOrTwoHigher, Mud, ThirdFifth, FourthBest, Lowest }

public enum eSignalingAgreementList {
    UnbidOpeningLeadsAgainstSuit, UnbidLaterLeadsAgainstSuit, PdSuitOpeningLeadsAgainstSuit, BothSuitOpeningLeadsAgainstSuit,
    UnbidOpeningLeadsAgainstNotrump, UnbidLaterLeadsAgainstNotrump, PdSuitOpeningLeadsAgainstNotrump, OppSuitOpeningLeadsAgainstNotrump,
    BothSuitOpeningLeadsAgainstNotrump, SpecialOpeningLeads, SpecialLaterLeads, ThirdHandAgreements, DiscardingAgreements, SuitPreferenceAgreements
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CBiddingConventionCard {
    public nint impl;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct sPairProfile {
    public int GeneralCase_WeakestSufficientHoldingHeadedByAceForEncouragingDiscard;
    public int GeneralCase_WeakestSufficientHoldingHeadedByKingForEncouragingDiscard;
    public int GeneralCase_WeakestSufficientHoldingHeadedByQueenForEncouragingDiscard;
    public int GeneralCase_PrimaryPartnersLead;
    public int GeneralCase_CardingPartnersLead;
    public int GeneralCase_CardingCountPartnersLead;
    public int GeneralCase_PrimaryDiscard;
    public int GeneralCase_CardingCountDiscard;
    public int GeneralCase_AgainstSuitSignalCountToOpponentLead;
    public int GeneralCase_AgainstNTSignalCountToOpponentLead;
    public int GeneralCase_SmithSignalByLeader;
    public int GeneralCase_SmithSignalByLeadersPartner;
    public int GeneralCase_TrumpParityWhenRuffing;
    public int GeneralCase_TrumpParityWhenLeading;
    public int GeneralCase_TrumpParityToOpponentLead;
    public int GeneralCase_SecondHandPlayFromTouchingHonors;
    public int GeneralCase_SecondHandRequireHonorFromTouchingHonors;
    public int GeneralCase_ThirdHandPdSpotAgainstNTDummyMaximumRankForCountSignal;
    public int GeneralCase_ComputerOpponent;
    public int SpecialFromAK;
    public int SpecialFromAKx;
    public eOpeningLeadStyle LeadsVsSuit;
    public eOpeningLeadStyle LeadsVsNT;
    /// <summary>The chosen value of each row of each list: [list * ChosenPerList + row].</summary>
    public fixed int chosen[14 * NativeEngine.ChosenPerList];
}

internal class ConventionCardData {
    internal readonly Dictionary<int, int> values = new Dictionary<int, int>();
    internal readonly HashSet<int> locked = new HashSet<int>();
}

internal static unsafe partial class NativeEngine {
    internal const int ChosenPerList = 128;
    static readonly List<string> slotNames = new List<string>();
    // Value ids: the three of eBiddingConventionCardValue, then the notrump ranges in the order the card's range lists use.
    static readonly List<string> valueNames = new List<string> { "IS_OFF", "IS_ON", "NOT_APPLICABLE",
        "ONE_NT_10_12", "ONE_NT_11_13", "ONE_NT_12_14", "ONE_NT_13_15", "ONE_NT_14_16", "ONE_NT_15_17", "ONE_NT_16_18",
        "ONE_NT_10_13", "ONE_NT_11_14", "ONE_NT_12_15", "ONE_NT_13_16", "ONE_NT_14_17", "ONE_NT_15_18",
        "TWO_NT_19_20", "TWO_NT_20_21", "TWO_NT_21_22" };
    // Macintosh convention n is the slot named here (the program's ConventionMacIDs list); later ones are MAC<n>.
    static readonly string[] macintoshSlots = { "STAYMAN", "JACOBY_TRANSFERS", "BLACKWOOD", "GERBER", "WEAK_TWO_BIDS",
        "NEGATIVE_DOUBLES", "TAKEOUT_DOUBLES", "MICHAELS", "UNUSUAL_NT", "SPLINTER_BIDS" };

    static int IdOf(List<string> names, string name) {
        int id = names.IndexOf(name);
        if (id < 0) { names.Add(name); id = names.Count - 1; }
        return id;
    }

    internal static int SlotId(string name) { return IdOf(slotNames, name); }
    internal static int ValueId(string name) { return IdOf(valueNames, name); }
    internal static string ValueName(int value) { return valueNames[value]; }

    static IEnumerable<string[]> ReadPairs(string path) {
        if (!File.Exists(path)) yield break;
        foreach (string line in File.ReadAllLines(path)) {
            int eq = line.IndexOf('=');
            if (eq > 0) yield return new[] { line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim() };
        }
    }

    static ConventionCardData CardData(CBiddingConventionCard* card) { return NativeRuntime.Unpin<ConventionCardData>(card->impl); }

    /// <summary>A card read from a file; a missing file gives a card with every slot off.</summary>
    internal static CBiddingConventionCard* LoadConventionCard(string path) {
        CBiddingConventionCard* card = (CBiddingConventionCard*)@new((uint)sizeof(CBiddingConventionCard));
        ConventionCardData data = new ConventionCardData();
        card->impl = NativeRuntime.Pin(data);
        foreach (string[] pair in ReadPairs(path)) {
            int slot = SlotId(pair[0].TrimStart('*'));
            data.values[slot] = ValueId(pair[1]);
            if (pair[0].StartsWith("*")) data.locked.Add(slot);
        }
        return card;
    }

    internal static void SaveConventionCard(CBiddingConventionCard* card, string path) {
        ConventionCardData data = CardData(card);
        List<string> lines = new List<string>();
        foreach (KeyValuePair<int, int> slot in data.values)
            lines.Add((data.locked.Contains(slot.Key) ? "*" : "") + slotNames[slot.Key] + "=" + valueNames[slot.Value]);
        File.WriteAllLines(path, lines);
    }

    internal static void DestroyConventionCard(CBiddingConventionCard* card) {
        NativeRuntime.Release(ref card->impl);
        delete(card);
    }

    internal static eBiddingConventionCardValue GetSlotValue(CBiddingConventionCard* card, eBiddingConventionCardSlot slot) {
        int value;
        return CardData(card).values.TryGetValue((int)slot, out value) ? (eBiddingConventionCardValue)value : eBiddingConventionCardValue.Off;
    }

    internal static void SetSlotValue(CBiddingConventionCard* card, eBiddingConventionCardSlot slot, eBiddingConventionCardValue value, bool transientChange) {
        CardData(card).values[(int)slot] = (int)value;
    }

    internal static bool IsSlotLocked(CBiddingConventionCard* card, eBiddingConventionCardSlot slot) {
        return CardData(card).locked.Contains((int)slot);
    }

    /// <summary>A slot that does not apply takes no value; a locked slot takes only the one it has.</summary>
    internal static bool IsValueSelectable(CBiddingConventionCard* card, eBiddingConventionCardSlot slot, eBiddingConventionCardValue value) {
        eBiddingConventionCardValue current = GetSlotValue(card, slot);
        return current != eBiddingConventionCardValue.NotApplicable && (current == value || !IsSlotLocked(card, slot));
    }

    static eBiddingConventionCardSlot DealType(int n) { return (eBiddingConventionCardSlot)SlotId("DG" + n); }
    static eBiddingConventionCardSlot Macintosh(int n) { return (eBiddingConventionCardSlot)SlotId(n < macintoshSlots.Length ? macintoshSlots[n] : "MAC" + n); }

    static bool TurnSlot(CBiddingConventionCard* card, eBiddingConventionCardSlot slot, eBiddingConventionCardValue value) {
        if (!IsValueSelectable(card, slot, value)) return false;
        SetSlotValue(card, slot, value, false);
        return true;
    }

    internal static void TurnSlotOnOffAndThrough(CBiddingConventionCard* card, int dealtype) {
        TurnSlot(card, DealType(dealtype), isDealGeneratorOn(card, dealtype) ? eBiddingConventionCardValue.Off : eBiddingConventionCardValue.On);
    }
    internal static bool isSlotApplicable(CBiddingConventionCard* card, int dealtype) { return GetSlotValue(card, DealType(dealtype)) != eBiddingConventionCardValue.NotApplicable; }
    internal static bool isDealGeneratorOn(CBiddingConventionCard* card, int dealtype) { return GetSlotValue(card, DealType(dealtype)) == eBiddingConventionCardValue.On; }
    // A convention the card does not name is not shown.
    internal static bool isMacintoshConventionVisible(CBiddingConventionCard* card, int n) { int v; return CardData(card).values.TryGetValue((int)Macintosh(n), out v) && v != (int)eBiddingConventionCardValue.NotApplicable; }
    internal static void TurnMacintoshOnOffAndThrough(CBiddingConventionCard* card, int n) { TurnSlot(card, Macintosh(n), eBiddingConventionCardValue.On); }
    internal static bool TurnMacintoshConventionOff(CBiddingConventionCard* card, int n) { return TurnSlot(card, Macintosh(n), eBiddingConventionCardValue.Off); }
    internal static bool isMacintoshConventionOn(CBiddingConventionCard* card, int n) { return GetSlotValue(card, Macintosh(n)) == eBiddingConventionCardValue.On; }
    internal static bool isMacintoshConventionRequired(CBiddingConventionCard* card, int n) { return IsSlotLocked(card, Macintosh(n)); }

    /// <summary>A profile read from a file: a line per field (enums by name), and list.row=value per chosen row.</summary>
    internal static sPairProfile* LoadPairProfile(string path) {
        sPairProfile* profile = (sPairProfile*)@new((uint)sizeof(sPairProfile));
        foreach (string[] pair in ReadPairs(path)) {
            string[] key = pair[0].Split('.');
            FieldInfo field = typeof(sPairProfile).GetField(key[0]);
            if (field != null)
                *(int*)((byte*)profile + (int)Marshal.OffsetOf(typeof(sPairProfile), key[0])) = field.FieldType.IsEnum ? (int)Enum.Parse(field.FieldType, pair[1]) : int.Parse(pair[1], CultureInfo.InvariantCulture);
            else
                SetChosen(profile, (eSignalingAgreementList)Enum.Parse(typeof(eSignalingAgreementList), key[0]), int.Parse(key[1]), int.Parse(pair[1], CultureInfo.InvariantCulture));
        }
        return profile;
    }

    internal static void SavePairProfile(sPairProfile* profile, string path) {
        List<string> lines = new List<string>();
        foreach (FieldInfo field in typeof(sPairProfile).GetFields())
            if (field.FieldType == typeof(int) || field.FieldType.IsEnum) lines.Add(field.Name + "=" + Convert.ToString(field.GetValue(*profile), CultureInfo.InvariantCulture));
        for (int i = 0; i < 14 * ChosenPerList; i++)
            if (profile->chosen[i] != 0) lines.Add((eSignalingAgreementList)(i / ChosenPerList) + "." + (i % ChosenPerList) + "=" + profile->chosen[i].ToString(CultureInfo.InvariantCulture));
        File.WriteAllLines(path, lines);
    }

    internal static int GetChosen(sPairProfile* profile, eSignalingAgreementList list, int row) { return profile->chosen[(int)list * ChosenPerList + row]; }
    internal static void SetChosen(sPairProfile* profile, eSignalingAgreementList list, int row, int value) { profile->chosen[(int)list * ChosenPerList + row] = value; }
}

/// <summary>One lead style is chosen against suits and one against notrump: a setter chooses its style.</summary>
internal partial class Module1 {
    internal static unsafe bool AreJournalistLeadsVsSuitOn(sPairProfile* p) { return p->LeadsVsSuit == eOpeningLeadStyle.Journalist; }
    internal static unsafe void SetJournalistLeadsVsSuit(sPairProfile* p) { p->LeadsVsSuit = eOpeningLeadStyle.Journalist; }
    internal static unsafe bool AreJournalistLeadsVsNTOn(sPairProfile* p) { return p->LeadsVsNT == eOpeningLeadStyle.Journalist; }
    internal static unsafe void SetJournalistLeadsVsNT(sPairProfile* p) { p->LeadsVsNT = eOpeningLeadStyle.Journalist; }
    internal static unsafe bool AreRusinowLeadsVsSuitOn(sPairProfile* p) { return p->LeadsVsSuit == eOpeningLeadStyle.Rusinow; }
    internal static unsafe void SetRusinowLeadsVsSuit(sPairProfile* p) { p->LeadsVsSuit = eOpeningLeadStyle.Rusinow; }
    internal static unsafe bool AreZeroOrTwoHigherLeadsVsSuitOn(sPairProfile* p) { return p->LeadsVsSuit == eOpeningLeadStyle.ZeroOrTwoHigher; }
    internal static unsafe bool AreZeroOrTwoHigherLeadsVsNTOn(sPairProfile* p) { return p->LeadsVsNT == eOpeningLeadStyle.ZeroOrTwoHigher; }
    internal static unsafe void SetZeroOrTwoHigherLeadsVsSuit(sPairProfile* p) { p->LeadsVsSuit = eOpeningLeadStyle.ZeroOrTwoHigher; }
    internal static unsafe void SetZeroOrTwoHigherLeadsVsNT(sPairProfile* p) { p->LeadsVsNT = eOpeningLeadStyle.ZeroOrTwoHigher; }
    internal static unsafe bool AreMudLeadsVsSuitOn(sPairProfile* p) { return p->LeadsVsSuit == eOpeningLeadStyle.Mud; }
    internal static unsafe void SetMudLeadsVsSuit(sPairProfile* p) { p->LeadsVsSuit = eOpeningLeadStyle.Mud; }
    internal static unsafe bool AreMudLeadsVsNTOn(sPairProfile* p) { return p->LeadsVsNT == eOpeningLeadStyle.Mud; }
    internal static unsafe void SetMudLeadsVsNT(sPairProfile* p) { p->LeadsVsNT = eOpeningLeadStyle.Mud; }
    internal static unsafe bool AreThirdFifthLeadsVsSuitOn(sPairProfile* p) { return p->LeadsVsSuit == eOpeningLeadStyle.ThirdFifth; }
    internal static unsafe void SetThirdFifthLeadsVsSuit(sPairProfile* p) { p->LeadsVsSuit = eOpeningLeadStyle.ThirdFifth; }
    internal static unsafe bool AreThirdFifthLeadsVsNTOn(sPairProfile* p) { return p->LeadsVsNT == eOpeningLeadStyle.ThirdFifth; }
    internal static unsafe void SetThirdFifthLeadsVsNT(sPairProfile* p) { p->LeadsVsNT = eOpeningLeadStyle.ThirdFifth; }
    internal static unsafe bool AreFourthBestLeadsVsSuitOn(sPairProfile* p) { return p->LeadsVsSuit == eOpeningLeadStyle.FourthBest; }
    internal static unsafe void SetFourthBestLeadsVsSuit(sPairProfile* p) { p->LeadsVsSuit = eOpeningLeadStyle.FourthBest; }
    internal static unsafe bool AreFourthBestLeadsVsNTOn(sPairProfile* p) { return p->LeadsVsNT == eOpeningLeadStyle.FourthBest; }
    internal static unsafe void SetFourthBestLeadsVsNT(sPairProfile* p) { p->LeadsVsNT = eOpeningLeadStyle.FourthBest; }
    internal static unsafe bool AreLowestLeadsVsNTOn(sPairProfile* p) { return p->LeadsVsNT == eOpeningLeadStyle.Lowest; }
    internal static unsafe void SetLowestLeadsVsNT(sPairProfile* p) { p->LeadsVsNT = eOpeningLeadStyle.Lowest; }
}
