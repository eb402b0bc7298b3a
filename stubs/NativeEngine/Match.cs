// Stand-in for the native engine's bridge match (CBridgeMatch) and tournament session
// (CTournamentSession) records, at the byte offsets and sizes the wrappers use. The match file
// (.mtc) and the session's scores and save files are plain text (the engine's own formats are
// not available).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 68)]
public unsafe struct CBridgeMatch {
    [FieldOffset(0)] public int NumberOfBoards;
    [FieldOffset(4)] public int storedPlayers;
    [FieldOffset(8)] public int ShortDealNumber;
    [FieldOffset(24)] public byte BatchReplay;
    [FieldOffset(28)] public int ScoringType;
    [FieldOffset(56)] public nint impl;
}

[StructLayout(LayoutKind.Explicit, Size = 148)]
public unsafe struct CTournamentSession {
    [FieldOffset(28)] public int ScoreType;
    [FieldOffset(32)] public int TablesCount;
    [FieldOffset(36)] public int BoardCount;
    [FieldOffset(84)] public int LastBoardPlayed;
    [FieldOffset(88)] public nint impl;
}

internal static unsafe partial class NativeEngine {
    internal static CBridgeMatch* ConstructBridgeMatch(CBridgeMatch* m) { *m = default(CBridgeMatch); m->impl = NativeRuntime.Pin(new BridgeMatch(m)); return m; }
    internal static void DestroyBridgeMatch(CBridgeMatch* m) { NativeRuntime.Release(ref m->impl); }
    internal static int GetNumberOfPlayers(CBridgeMatch* m) { return m->storedPlayers; }

    internal static CTournamentSession* ConstructTournamentSession(CTournamentSession* s, string scoresFile, string saveFile, int boardCount, int scoreType) {
        *s = default(CTournamentSession);
        s->BoardCount = boardCount;
        s->ScoreType = scoreType;
        SessionScores scores = new SessionScores(scoresFile);
        if (saveFile != null && File.Exists(saveFile)) {
            string[] lines = File.ReadAllLines(saveFile);
            int played = int.Parse(lines[0]);
            for (int i = 1; i <= played; i++) { scores.results.Add(int.Parse(lines[i])); }
            s->LastBoardPlayed = played;
            s->TablesCount = scores.Field(played).Length + 1;
        }
        s->impl = NativeRuntime.Pin(scores);
        return s;
    }

    internal static CTournamentSession* CopyTournamentSession(CTournamentSession* dst, CTournamentSession* src) {
        *dst = *src;
        dst->impl = NativeRuntime.Pin(NativeRuntime.Unpin<SessionScores>(src->impl).Clone());
        return dst;
    }

    internal static void DestroyTournamentSession(CTournamentSession* s) { NativeRuntime.Release(ref s->impl); }
}

/// <summary>A match: its players and each one's result on each board (NS scores).</summary>
internal unsafe class BridgeMatch {
    internal class Result { internal int contract, doubling, declarer, tricks, vulnerability; }

    private readonly CBridgeMatch* m;
    internal readonly List<string> names = new List<string>();
    internal readonly List<Result[]> results = new List<Result[]>();

    internal BridgeMatch(CBridgeMatch* m) { this.m = m; }

    internal void AddPlayer(string name) {
        names.Add(name);
        results.Add(new Result[m->NumberOfBoards]);
        m->storedPlayers = names.Count;
    }

    /// <summary>Files a deal record under the last player, at the board of its deal number.</summary>
    internal void AddRecord(sDealRecord* record) {
        DealData data = NativeRuntime.Unpin<DealData>(record->data);
        results[results.Count - 1][record->dealNumber - m->ShortDealNumber] = new Result { contract = data.contract, doubling = data.doubling, declarer = data.declarer, tricks = data.tricksTaken, vulnerability = record->vulnerability };
    }

    internal Result Board(int player, int board) { return results[player][board] ?? throw new ArgumentException("board not played"); }

    /// <summary>The NS score of a player's board, with the declarer's trick score, over/undertricks and bonus.</summary>
    internal int Score(int player, int board, out int trickScore, out int overUnder, out int bonus) {
        Result r = Board(player, board);
        trickScore = overUnder = bonus = 0;
        if (r.declarer > 3) { return 0; }
        int score = Scoring.Duplicate(r.contract, r.doubling, Scoring.IsVulnerable(r.vulnerability, r.declarer), r.tricks, out trickScore, out overUnder, out bonus);
        return r.declarer % 2 == 0 ? score : -score;
    }

    internal void Save(string path) {
        List<string> lines = new List<string> { string.Join(" ", m->NumberOfBoards, m->ShortDealNumber, m->ScoringType, m->BatchReplay) };
        for (int p = 0; p < names.Count; p++) {
            lines.Add(results[p].Count(r => r != null) + " " + names[p]);
            for (int b = 0; b < results[p].Length; b++) {
                Result r = results[p][b];
                if (r != null) { lines.Add(string.Join(" ", b, r.contract, r.doubling, r.declarer, r.tricks, r.vulnerability)); }
            }
        }
        File.WriteAllLines(path, lines);
    }

    internal void Load(string path) {
        string[] lines = File.ReadAllLines(path);
        int[] head = Numbers(lines[0]);
        m->NumberOfBoards = head[0];
        m->ShortDealNumber = head[1];
        m->ScoringType = head[2];
        m->BatchReplay = (byte)head[3];
        for (int i = 1; i < lines.Length; i++) {
            int space = lines[i].IndexOf(' ');
            AddPlayer(lines[i].Substring(space + 1));
            for (int count = int.Parse(lines[i].Substring(0, space)); count > 0; count--) {
                int[] r = Numbers(lines[++i]);
                results[results.Count - 1][r[0]] = new Result { contract = r[1], doubling = r[2], declarer = r[3], tricks = r[4], vulnerability = r[5] };
            }
        }
    }

    internal static int[] Numbers(string line) {
        return line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
    }
}

/// <summary>
/// A tournament session's results: the field's NS scores per board (line n of the scores file holds
/// the other tables' scores on board n) and the player's NS score on each board played.
/// </summary>
internal class SessionScores {
    internal readonly List<int[]> field = new List<int[]>();
    internal readonly List<int> results = new List<int>();

    internal SessionScores(string scoresFile) {
        if (scoresFile != null && File.Exists(scoresFile)) {
            foreach (string line in File.ReadAllLines(scoresFile)) { field.Add(BridgeMatch.Numbers(line)); }
        }
    }

    private SessionScores(SessionScores other) {
        field = other.field;
        results = new List<int>(other.results);
    }

    internal SessionScores Clone() { return new SessionScores(this); }

    /// <summary>The save file: the number of boards played, then the player's score on each.</summary>
    internal void Save(string saveFile) {
        File.WriteAllLines(saveFile, new[] { results.Count.ToString() }.Concat(results.Select(r => r.ToString())));
    }

    /// <summary>The other tables' scores on a board (1-based).</summary>
    internal int[] Field(int board) { return board >= 1 && board <= field.Count ? field[board - 1] : new int[0]; }

    /// <summary>
    /// The player's score on a board (1-based) against the field: matchpoints (1 for each table
    /// beaten, a half for each tie) or, for IMP scoring, the average of the IMPs against each table.
    /// </summary>
    internal double BoardScore(int board, int scoreType) {
        int[] others = Field(board);
        int mine = results[board - 1];
        if (others.Length == 0) { return 0; }
        if (scoreType == 0) { return others.Sum(o => mine > o ? 1.0 : mine == o ? 0.5 : 0); }
        return others.Average(o => (double)Scoring.Imps(mine - o));
    }
}
