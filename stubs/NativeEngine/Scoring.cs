// Stand-in for the native engine's scoring: the standard duplicate and rubber tables and the
// IMP scale.
using System;

internal static class Scoring {
    /// <summary>Calls: 0 pass, 1 double, 2 redouble, level * 16 + strain (0..4 = C,D,H,S,NT).</summary>
    internal const int Pass = 0, Double = 1, Redouble = 2, NoCall = 133;

    internal static int Level(int call) { return call >> 4; }

    internal static int Strain(int call) { return call & 15; }

    /// <summary>Points for the contract's tricks (the part below the line in rubber).</summary>
    internal static int TrickPoints(int level, int strain, int doubling) {
        int points = strain == 4 ? 40 + (level - 1) * 30 : level * (strain < 2 ? 20 : 30);
        return points << doubling;
    }

    /// <summary>
    /// Duplicate score for the declaring side, split as the score frame shows it: trick points,
    /// overtricks or undertricks, and bonuses (game or part-score, slam, the insult).
    /// </summary>
    internal static int Duplicate(int contract, int doubling, bool vulnerable, int tricks, out int trickScore, out int overUnder, out int bonus) {
        trickScore = overUnder = bonus = 0;
        if (contract == Pass || contract == NoCall) { return 0; }
        int level = Level(contract), strain = Strain(contract);
        int needed = level + 6;
        if (tricks < needed) {
            overUnder = -Undertricks(needed - tricks, doubling, vulnerable);
            return overUnder;
        }
        trickScore = TrickPoints(level, strain, doubling);
        overUnder = Overtricks(tricks - needed, strain, doubling, vulnerable);
        bonus = trickScore >= 100 ? (vulnerable ? 500 : 300) : 50;
        if (level == 6) { bonus += vulnerable ? 750 : 500; }
        if (level == 7) { bonus += vulnerable ? 1500 : 1000; }
        bonus += 50 * doubling;
        return trickScore + overUnder + bonus;
    }

    internal static int Duplicate(int contract, int doubling, bool vulnerable, int tricks) {
        int t, o, b;
        return Duplicate(contract, doubling, vulnerable, tricks, out t, out o, out b);
    }

    internal static int Overtricks(int count, int strain, int doubling, bool vulnerable) {
        if (doubling == 0) { return count * (strain < 2 ? 20 : 30); }
        return count * (vulnerable ? 200 : 100) * doubling;
    }

    internal static int Undertricks(int count, int doubling, bool vulnerable) {
        if (doubling == 0) { return count * (vulnerable ? 100 : 50); }
        int points = 0;
        for (int i = 1; i <= count; i++) {
            points += vulnerable ? (i == 1 ? 200 : 300) : (i == 1 ? 100 : i <= 3 ? 200 : 300);
        }
        return points * doubling;
    }

    private static readonly int[] impScale = { 20, 50, 90, 130, 170, 220, 270, 320, 370, 430, 500, 600, 750, 900, 1100, 1300, 1500, 1750, 2000, 2250, 2500, 3000, 3500, 4000 };

    /// <summary>IMPs for a difference in points, with its sign.</summary>
    internal static int Imps(int difference) {
        int size = Math.Abs(difference), imps = 0;
        while (imps < impScale.Length && size >= impScale[imps]) { imps++; }
        return Math.Sign(difference) * imps;
    }

    /// <summary>Vulnerability of a board: 0 none, 1 north-south, 2 east-west, 3 both.</summary>
    internal static int Vulnerability(int board) {
        int b = Math.Max(board, 1) - 1;
        return (b + b / 4) % 4;
    }

    internal static bool IsVulnerable(int vulnerability, int seat) {
        return vulnerability == 3 || vulnerability == 1 + seat % 2;
    }
}
