// Stand-in for the native engine's hand evaluation (sHandEvaluationData), par contract analysis
// (sParContractAnalysis) and deal generator (CDealGenerator) records.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 44)]
public unsafe struct sHandEvaluationData {
    [FieldOffset(0)] public nint suits;
    [FieldOffset(20)] public int HighCardPoints;
    [FieldOffset(24)] public int DistributionPoints;
    [FieldOffset(28)] public int BiddingPoints;
    [FieldOffset(32)] public int QuickTricksX2;
    [FieldOffset(36)] public int PlayingTricksX2;
    [FieldOffset(40)] public int TotalPoints;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct sParContractAnalysis {
    public int parContract;
    public int parDoubling;
    public int parContractDeclarer;
    public int parContractScore;
    public int parContractTricks;
    public int northSouthBestScoringContract;
    public int northSouthBestScoringContractScore;
    public int northSouthBestScoringContractPlayer;
    public int northSouthHighestMakingContract;
    public int northSouthHighestMakingContractScore;
    public int northSouthHighestMakingContractPlayer;
    public int eastWestBestScoringContract;
    public int eastWestBestScoringContractScore;
    public int eastWestBestScoringContractPlayer;
    public int eastWestHighestMakingContract;
    public int eastWestHighestMakingContractScore;
    public int eastWestHighestMakingContractPlayer;
    public fixed int tricksAvailable[20];
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CDealGenerator {
    public nint impl;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct DealPatternVector {
    public nint impl;
}

[StructLayout(LayoutKind.Sequential)]
public struct DealTypeVector {
    public nint impl;
}

[StructLayout(LayoutKind.Sequential)]
public struct CConvPracticeDB {
    public nint impl;
}

internal static unsafe partial class NativeEngine {
    internal static sHandEvaluationData* ConstructHandEvaluationData(sHandEvaluationData* d) { *d = default(sHandEvaluationData); return d; }
    internal static void CopyHandEvaluationData(sHandEvaluationData* dst, sHandEvaluationData* src) { *dst = *src; }
    internal static void DestroyHandEvaluationData(sHandEvaluationData* d) { }

    /// <summary>Evaluates a seat's hand: high-card points A=4 K=3 Q=2 J=1, a void 3, a singleton 2, a doubleton 1.</summary>
    internal static void EvaluateHand(sHandEvaluationData* d, int[] owner, int seat) {
        int hcp = 0, distribution = 0;
        for (int suit = 0; suit < 4; suit++) {
            int length = 0;
            for (int r = 0; r < 13; r++) {
                if (owner[suit * 13 + r] != seat) { continue; }
                length++;
                if (r >= 9) { hcp += r - 8; }
            }
            distribution += Math.Max(0, 3 - length);
        }
        d->HighCardPoints = hcp;
        d->DistributionPoints = distribution;
        d->TotalPoints = hcp + distribution;
    }
    internal static int numberOfDealsSearched(CDealGenerator* g) { return 0; }
    internal static int numberOfDealsFound(CDealGenerator* g) { return 0; }
    internal static bool isSearchComplete(CDealGenerator* g) { return true; }
    internal static void DestroyDealPatterns(DealPatternVector* v) { NativeRuntime.Release(ref v->impl); }
}
