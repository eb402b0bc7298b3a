// Stand-in for the native engine's hand evaluation (sHandEvaluationData), par contract analysis
// (sParContractAnalysis) and deal generator (CDealGenerator) records.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 44)]
public unsafe struct sHandEvaluationData {
    /// <summary>Per suit (0..3 = C,D,H,S), at count * 4 + suit: high-card, distribution and bidding
    /// points, quick tricks x2, playing tricks x2.</summary>
    [FieldOffset(0)] public fixed byte suits[20];
    [FieldOffset(20)] public int HighCardPoints;
    [FieldOffset(24)] public int DistributionPoints;
    [FieldOffset(28)] public int BiddingPoints;
    [FieldOffset(32)] public int QuickTricksX2;
    [FieldOffset(36)] public int PlayingTricksX2;
    [FieldOffset(40)] public int TotalPoints;
}

[StructLayout(LayoutKind.Explicit, Size = 144)]
public unsafe struct sParContractAnalysis {
    [FieldOffset(0)] public int parContract;
    [FieldOffset(4)] public int parDoubling;
    [FieldOffset(8)] public int parContractDeclarer;
    [FieldOffset(12)] public int parContractScore;
    [FieldOffset(16)] public int parContractTricks;
    [FieldOffset(20)] public int northSouthBestScoringContract;
    [FieldOffset(24)] public int northSouthBestScoringContractScore;
    [FieldOffset(28)] public int northSouthBestScoringContractPlayer;
    [FieldOffset(32)] public int northSouthHighestMakingContract;
    [FieldOffset(36)] public int northSouthHighestMakingContractScore;
    [FieldOffset(40)] public int northSouthHighestMakingContractPlayer;
    [FieldOffset(44)] public int eastWestBestScoringContract;
    [FieldOffset(48)] public int eastWestBestScoringContractScore;
    [FieldOffset(52)] public int eastWestBestScoringContractPlayer;
    [FieldOffset(56)] public int eastWestHighestMakingContract;
    [FieldOffset(60)] public int eastWestHighestMakingContractScore;
    [FieldOffset(64)] public int eastWestHighestMakingContractPlayer;
    /// <summary>Tricks of each seat (0..3 = N,E,S,W) in each strain (0..4 = C,D,H,S,NT), at seat * 5 + strain.</summary>
    [FieldOffset(68)] public fixed byte tricksAvailable[20];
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

/// <summary>A search of the deal generator: its counts and the deal numbers found so far.</summary>
internal class DealSearch {
    /// <summary>The search gives up after this many deals.</summary>
    internal const int MaximumDealsSearched = 1000000;
    internal volatile int searched;
    internal volatile bool complete;
    internal readonly List<int> found = new List<int>();
    /// <summary>The deal type each found deal serves, -1 when no type was asked for; kept under the lock of found.</summary>
    internal readonly List<int> types = new List<int>();
}

internal static unsafe partial class NativeEngine {
    internal static sHandEvaluationData* ConstructHandEvaluationData(sHandEvaluationData* d) { *d = default(sHandEvaluationData); return d; }
    internal static void CopyHandEvaluationData(sHandEvaluationData* dst, sHandEvaluationData* src) { *dst = *src; }
    internal static void DestroyHandEvaluationData(sHandEvaluationData* d) { }

    /// <summary>
    /// A seat's counts per suit (columns C,D,H,S): rows 0 high-card points (A=4 K=3 Q=2 J=1),
    /// 1 distribution points (void 3, singleton 2, doubleton 1), 2 bidding points (1 for each card
    /// past the fourth), 3 quick tricks x2 (AK=2, AQ=1½, A=1, KQ=1, Kx=½), 4 playing tricks x2
    /// (the length less its losers: A, K, Q each missing, as far as the length reaches), 5 length.
    /// </summary>
    internal static int[,] SuitCounts(int[] owner, int seat) {
        int[,] counts = new int[6, 4];
        for (int suit = 0; suit < 4; suit++) {
            int length = 0, hcp = 0;
            bool[] top = new bool[3];
            for (int r = 0; r < 13; r++) {
                if (owner[suit * 13 + r] != seat) { continue; }
                length++;
                if (r >= 9) { hcp += r - 8; }
                if (r >= 10) { top[12 - r] = true; }
            }
            bool a = top[0], k = top[1], q = top[2];
            int losers = 0;
            for (int i = 0; i < Math.Min(length, 3); i++) { if (!top[i]) { losers++; } }
            counts[0, suit] = hcp;
            counts[1, suit] = Math.Max(0, 3 - length);
            counts[2, suit] = Math.Max(0, length - 4);
            counts[3, suit] = a ? (k ? 4 : q ? 3 : 2) : k && q ? 2 : k && length > 1 ? 1 : 0;
            counts[4, suit] = 2 * (length - losers);
            counts[5, suit] = length;
        }
        return counts;
    }

    internal static void EvaluateHand(sHandEvaluationData* d, int[] owner, int seat) {
        int[,] counts = SuitCounts(owner, seat);
        int[] totals = new int[5];
        for (int count = 0; count < 5; count++) {
            for (int suit = 0; suit < 4; suit++) {
                d->suits[count * 4 + suit] = (byte)counts[count, suit];
                totals[count] += counts[count, suit];
            }
        }
        d->HighCardPoints = totals[0];
        d->DistributionPoints = totals[1];
        d->BiddingPoints = totals[2];
        d->QuickTricksX2 = totals[3];
        d->PlayingTricksX2 = totals[4];
        d->TotalPoints = totals[0] + totals[1] + totals[2];
    }

    private struct Outcome {
        internal int value, rank, side;
    }

    /// <summary>Whether the side (0 NS maximises the NS score, 1 EW minimises it) prefers b to a.</summary>
    private static bool Prefers(int side, Outcome a, Outcome b) {
        return side == 0 ? b.value > a.value : b.value < a.value;
    }

    /// <summary>
    /// Par analysis without a double-dummy solver. Estimate: a side with P high-card points takes
    /// 7 + (P - 20) * 5 / 13 tricks (rounded down; 26 gives 9, 33 gives 12) in notrump, and in a
    /// suit one more for each card of its combined length past seven (one less below), from 0 to
    /// 13, at either seat. From that table: failing contracts are doubled, making ones not; the
    /// par is where the auction ends when each side outbids when it gains or loses nothing.
    /// False when the calculation was cancelled.
    /// </summary>
    internal static bool AnalyseParContract(sParContractAnalysis* a, int[] owner, int dealer, int vulnerability, CThreadCommunicator* tc) {
        int[][] suits = new int[4][];
        int[] hcp = new int[2];
        int[,] fit = new int[2, 4];
        for (int seat = 0; seat < 4; seat++) {
            int[,] counts = SuitCounts(owner, seat);
            suits[seat] = new int[5];
            for (int suit = 0; suit < 4; suit++) {
                suits[seat][suit] = counts[5, suit];
                suits[seat][4] += counts[0, suit];
                hcp[seat % 2] += counts[0, suit];
                fit[seat % 2, suit] += counts[5, suit];
            }
        }
        int[,] tricks = new int[4, 5];
        for (int seat = 0; seat < 4; seat++) {
            for (int strain = 0; strain < 5; strain++) {
                double estimate = 7 + (hcp[seat % 2] - 20) * 5 / 13.0 + (strain < 4 ? fit[seat % 2, strain] - 7 : 0);
                tricks[seat, strain] = Math.Max(0, Math.Min(13, (int)Math.Floor(estimate)));
                a->tricksAvailable[seat * 5 + strain] = (byte)tricks[seat, strain];
            }
        }
        // Declarer of a side in a strain: the partner longer in it (in notrump, the stronger).
        Func<int, int, int> declarer = (side, strain) => suits[side + 2][strain] > suits[side][strain] ? side + 2 : side;
        Func<int, int> call = rank => (rank / 5 + 1) * 16 + rank % 5;
        Func<int, int, int> score = (rank, side) => {
            int d = declarer(side, rank % 5), t = tricks[d, rank % 5];
            return Scoring.Duplicate(call(rank), t >= rank / 5 + 7 ? 0 : 1, Scoring.IsVulnerable(vulnerability, d), t);
        };
        Outcome[,] after = new Outcome[35, 2];
        for (int rank = 34; rank >= 0; rank--) {
            for (int side = 0; side < 2; side++) {
                Outcome best = new Outcome { value = side == 0 ? score(rank, side) : -score(rank, side), rank = rank, side = side };
                for (int higher = 34; higher > rank; higher--) {
                    if (!Prefers(1 - side, after[higher, 1 - side], best)) { best = after[higher, 1 - side]; }
                }
                after[rank, side] = best;
            }
        }
        Outcome par = new Outcome { rank = -1 };
        for (int turn = 3; turn >= 0; turn--) {
            int side = (dealer + turn) % 2;
            for (int rank = 0; rank < 35; rank++) {
                if (Prefers(side, par, after[rank, side])) { par = after[rank, side]; }
            }
        }
        if (tc->cancelParResult != 0) { return false; }
        a->parContract = a->parDoubling = a->parContractScore = a->parContractTricks = 0;
        a->parContractDeclarer = 4;
        if (par.rank >= 0) {
            int d = declarer(par.side, par.rank % 5);
            a->parContract = call(par.rank);
            a->parContractDeclarer = d;
            a->parContractTricks = tricks[d, par.rank % 5];
            a->parDoubling = a->parContractTricks < par.rank / 5 + 7 ? 1 : 0;
            a->parContractScore = score(par.rank, par.side);
        }
        // Each side's best-scoring, then highest making contract, its score and declarer (0: none).
        int* rows = &a->northSouthBestScoringContract;
        for (int i = 0; i < 12; i++) { rows[i] = 0; }
        for (int side = 0; side < 2; side++, rows += 6) {
            for (int rank = 0; rank < 35; rank++) {
                int d = declarer(side, rank % 5), points = score(rank, side);
                if (tricks[d, rank % 5] < rank / 5 + 7) { continue; }
                int[] row = { call(rank), points, d };
                bool better = points > rows[1];
                for (int i = 0; i < 3; i++) {
                    if (better) { rows[i] = row[i]; }
                    rows[3 + i] = row[i];
                }
            }
        }
        return true;
    }

    /// <summary>Per seat six min/max pairs (see SetHandCondition), then the dealer (-1 any).</summary>
    internal static DealPatternVector* ConstructDealPatterns(DealPatternVector* v) {
        int[] conditions = new int[49];
        for (int i = 1; i < 48; i += 2) { conditions[i] = 99; }
        conditions[48] = -1;
        v->impl = NativeRuntime.Pin(conditions);
        return v;
    }

    /// <summary>The stand-in does not bid: of an auction only its dealer is a condition.</summary>
    internal static void SetAuction(DealPatternVector* v, int dealer, List<int> calls) {
        NativeRuntime.Unpin<int[]>(v->impl)[48] = dealer;
    }

    internal static void AddDealType(DealTypeVector* v, int dealType) {
        if (v->impl == 0) { v->impl = NativeRuntime.Pin(new List<int>()); }
        NativeRuntime.Unpin<List<int>>(v->impl).Add(dealType);
    }

    /// <summary>Condition 0..3 the length of clubs, diamonds, hearts, spades, 4 total points, 5 high-card points.</summary>
    internal static void SetHandCondition(DealPatternVector* v, int seat, int condition, int min, int max) {
        int[] conditions = NativeRuntime.Unpin<int[]>(v->impl);
        conditions[seat * 12 + condition * 2] = min;
        conditions[seat * 12 + condition * 2 + 1] = max;
    }

    private static bool Meets(int deal, int[] conditions) {
        if (conditions[48] >= 0 && (Math.Max(deal, 1) - 1) % 4 != conditions[48]) { return false; }
        int[] owner = TableSupervisor.Deal(TableSupervisor.Seed(deal, null));
        for (int seat = 0; seat < 4; seat++) {
            int[,] counts = SuitCounts(owner, seat);
            int[] values = new int[6];
            for (int suit = 0; suit < 4; suit++) {
                values[suit] = counts[5, suit];
                values[4] += counts[0, suit] + counts[1, suit] + counts[2, suit];
                values[5] += counts[0, suit];
            }
            for (int c = 0; c < 6; c++) {
                if (values[c] < conditions[seat * 12 + c * 2] || values[c] > conditions[seat * 12 + c * 2 + 1]) { return false; }
            }
        }
        return true;
    }

    /// <summary>
    /// Tries deal numbers from the first on, dealt as the table deals them, and keeps those that
    /// meet every condition, until enough are found (the number per deal type, for each type; the
    /// stand-in knows no conventions, so any deal serves a type: the first ones found the first
    /// type, and so on) or MaximumDealsSearched were tried.
    /// </summary>
    internal static void GenerateDeals(CDealGenerator* g, DealPatternVector* v, DealTypeVector* types, int firstDeal, int perType) {
        NativeRuntime.Release(ref g->impl);
        DealSearch search = new DealSearch();
        g->impl = NativeRuntime.Pin(search);
        int[] conditions = NativeRuntime.Unpin<int[]>(v->impl);
        List<int> dealTypes = NativeRuntime.Unpin<List<int>>(types->impl);
        int wanted = perType * Math.Max(1, dealTypes != null ? dealTypes.Count : 0);
        for (int deal = firstDeal; search.found.Count < wanted && search.searched < DealSearch.MaximumDealsSearched; deal++) {
            if (Meets(deal, conditions)) {
                lock (search.found) {
                    search.types.Add(dealTypes != null && dealTypes.Count > 0 ? dealTypes[search.found.Count / perType] : -1);
                    search.found.Add(deal);
                }
            }
            search.searched++;
        }
        search.complete = true;
    }

    /// <summary>High-card points of a seat's hand.</summary>
    internal static int HighCardPoints(int[] owner, int seat) {
        int[,] counts = SuitCounts(owner, seat);
        return counts[0, 0] + counts[0, 1] + counts[0, 2] + counts[0, 3];
    }

    /// <summary>
    /// Whether a deal fits a random deal type (ecDealSourceType), by high-card points: 1 part-score,
    /// the stronger side holds 20 to 24; 2 game, 25 to 32; 3 slam, 33 or more; 4 notrump, a hand
    /// with no suit shorter than two, at most one doubleton and 15 to 17. Any other type fits any deal.
    /// </summary>
    internal static bool FitsDealType(int[] owner, int dealType) {
        int[] sides = new int[2];
        bool notrump = false;
        for (int seat = 0; seat < 4; seat++) {
            int[,] counts = SuitCounts(owner, seat);
            int points = 0, doubletons = 0, shortest = 13;
            for (int suit = 0; suit < 4; suit++) {
                points += counts[0, suit];
                shortest = Math.Min(shortest, counts[5, suit]);
                if (counts[5, suit] == 2) { doubletons++; }
            }
            sides[seat % 2] += points;
            notrump |= shortest >= 2 && doubletons <= 1 && points >= 15 && points <= 17;
        }
        int stronger = Math.Max(sides[0], sides[1]);
        switch (dealType) {
            case 1: return stronger <= 24;
            case 2: return stronger >= 25 && stronger <= 32;
            case 3: return stronger >= 33;
            case 4: return notrump;
            default: return true;
        }
    }

    /// <summary>
    /// The first deal number from firstDeal on whose deal, dealt as the table deals it, fits the
    /// deal type; tried as the deal generator tries them, up to MaximumDealsSearched.
    /// </summary>
    internal static int FindDeal(int firstDeal, int dealType) {
        for (int deal = firstDeal; deal < firstDeal + DealSearch.MaximumDealsSearched; deal++) {
            if (FitsDealType(TableSupervisor.Deal(TableSupervisor.Seed(deal, null)), dealType)) { return deal; }
        }
        return firstDeal;
    }

    internal static int numberOfDealsSearched(CDealGenerator* g) {
        DealSearch search = NativeRuntime.Unpin<DealSearch>(g->impl);
        return search != null ? search.searched : 0;
    }

    internal static int numberOfDealsFound(CDealGenerator* g) {
        DealSearch search = NativeRuntime.Unpin<DealSearch>(g->impl);
        if (search == null) { return 0; }
        lock (search.found) { return search.found.Count; }
    }

    internal static bool isSearchComplete(CDealGenerator* g) {
        DealSearch search = NativeRuntime.Unpin<DealSearch>(g->impl);
        return search != null && search.complete;
    }

    internal static int[] dealsFound(CDealGenerator* g) {
        DealSearch search = NativeRuntime.Unpin<DealSearch>(g->impl);
        if (search == null) { return new int[0]; }
        lock (search.found) { return search.found.ToArray(); }
    }

    internal static int[] dealTypesFound(CDealGenerator* g) {
        DealSearch search = NativeRuntime.Unpin<DealSearch>(g->impl);
        if (search == null) { return new int[0]; }
        lock (search.found) { return search.types.ToArray(); }
    }

    internal static void DestroyDealPatterns(DealPatternVector* v) { NativeRuntime.Release(ref v->impl); }
}
