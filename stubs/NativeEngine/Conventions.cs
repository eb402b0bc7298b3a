// Stand-in for the native engine's bidding convention card (CBiddingConventionCard) and the
// partnership's card-play agreements (sPairProfile): a value per slot, lead flags per profile.
using System;
using System.Runtime.InteropServices;

public enum eBiddingConventionCardValue { Off = 0, On = 1, NotApplicable = 2 }

public enum eBiddingConventionCardSlot { }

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
    public int leadFlags;
}

internal static unsafe partial class NativeEngine {
    internal static eBiddingConventionCardValue GetSlotValue(CBiddingConventionCard* card, eBiddingConventionCardSlot slot) { return eBiddingConventionCardValue.Off; }
    internal static void SetSlotValue(CBiddingConventionCard* card, eBiddingConventionCardSlot slot, eBiddingConventionCardValue value, bool transientChange) { }
    internal static bool IsSlotLocked(CBiddingConventionCard* card, eBiddingConventionCardSlot slot) { return false; }
    internal static bool IsValueSelectable(CBiddingConventionCard* card, eBiddingConventionCardSlot slot, eBiddingConventionCardValue value) { return true; }
    internal static void TurnSlotOnOffAndThrough(CBiddingConventionCard* card, int slot) { }
    internal static bool isSlotApplicable(CBiddingConventionCard* card, int slot) { return true; }
    internal static bool isDealGeneratorOn(CBiddingConventionCard* card, int slot) { return false; }
    internal static bool isMacintoshConventionVisible(CBiddingConventionCard* card, int n) { return false; }
    internal static void TurnMacintoshOnOffAndThrough(CBiddingConventionCard* card, int n) { }
    internal static bool TurnMacintoshConventionOff(CBiddingConventionCard* card, int n) { return false; }
    internal static bool isMacintoshConventionOn(CBiddingConventionCard* card, int n) { return false; }
    internal static bool isMacintoshConventionRequired(CBiddingConventionCard* card, int n) { return false; }
}

internal partial class Module1 {
    private static unsafe bool LeadFlag(sPairProfile* p, int bit) { return (p->leadFlags & (1 << bit)) != 0; }
    private static unsafe void SetLeadFlag(sPairProfile* p, int bit) { p->leadFlags |= 1 << bit; }
    internal static unsafe bool enq(sPairProfile* p) { return LeadFlag(p, 0); }
    internal static unsafe void enr(sPairProfile* p) { SetLeadFlag(p, 0); }
    internal static unsafe bool ens(sPairProfile* p) { return LeadFlag(p, 1); }
    internal static unsafe void ent(sPairProfile* p) { SetLeadFlag(p, 1); }
    internal static unsafe bool enu(sPairProfile* p) { return LeadFlag(p, 2); }
    internal static unsafe void env(sPairProfile* p) { SetLeadFlag(p, 2); }
    internal static unsafe bool enw(sPairProfile* p) { return LeadFlag(p, 3); }
    internal static unsafe bool enx(sPairProfile* p) { return LeadFlag(p, 4); }
    internal static unsafe bool eny(sPairProfile* p) { return LeadFlag(p, 5); }
    internal static unsafe void enz(sPairProfile* p) { SetLeadFlag(p, 5); }
    internal static unsafe bool eoa(sPairProfile* p) { return LeadFlag(p, 6); }
    internal static unsafe void eob(sPairProfile* p) { SetLeadFlag(p, 6); }
    internal static unsafe bool eoc(sPairProfile* p) { return LeadFlag(p, 7); }
    internal static unsafe void eod(sPairProfile* p) { SetLeadFlag(p, 7); }
    internal static unsafe bool eoe(sPairProfile* p) { return LeadFlag(p, 8); }
    internal static unsafe void eof(sPairProfile* p) { SetLeadFlag(p, 8); }
    internal static unsafe bool eog(sPairProfile* p) { return LeadFlag(p, 9); }
    internal static unsafe void eoh(sPairProfile* p) { SetLeadFlag(p, 9); }
    internal static unsafe bool eoi(sPairProfile* p) { return LeadFlag(p, 10); }
    internal static unsafe void eoj(sPairProfile* p) { SetLeadFlag(p, 10); }
    internal static unsafe bool eok(sPairProfile* p) { return LeadFlag(p, 11); }
    internal static unsafe void eol(sPairProfile* p) { SetLeadFlag(p, 11); }
}
