// Stand-in for the native engine's deal record (sDealRecord, 268 bytes) and string vector
// (std.rs). The record keeps the fields the wrappers read at their byte offsets; the hands,
// auction, play and texts live in a managed DealData behind the handle at offset 88.
// Library files (.pbn and .ppl alike) are read and written as Portable Bridge Notation text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

[StructLayout(LayoutKind.Explicit, Size = 268)]
public unsafe struct sDealRecord {
    [FieldOffset(0)] public int dealNumber;
    [FieldOffset(4)] public int boardNumber;
    [FieldOffset(8)] public int dealer;
    [FieldOffset(12)] public int vulnerability;
    [FieldOffset(52)] public int NumberOfTricks;
    [FieldOffset(56)] public int NumberOfPlaysToTrick;
    [FieldOffset(80)] public int criticalTrick;
    [FieldOffset(88)] public nint data;

    public void Dispose() { NativeRuntime.Release(ref data); }
}

namespace std {
    /// <summary>A vector of strings.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct rs {
        public nint items;

        public void Dispose() { NativeRuntime.Release(ref items); }
    }
}

internal static unsafe partial class NativeEngine {
    private const string Seats = "NESW", Suits = "CDHS", Ranks = "23456789TJQKA";
    private static readonly string[] Strains = { "C", "D", "H", "S", "NT" };
    private static readonly string[] Vulnerabilities = { "None", "NS", "EW", "All", "Love", "Both" };

    internal static sDealRecord* ConstructDealRecord(sDealRecord* r) {
        *r = default(sDealRecord);
        r->data = NativeRuntime.Pin(new DealData());
        return r;
    }

    /// <summary>Reads deal index (0-based) of a library file into the record.</summary>
    internal static bool LoadDealFromFile(sDealRecord* record, string path, int index, bool isPPL) {
        string text;
        List<DealText> deals = DealText.Read(path, out text);
        if (index < 0 || index >= deals.Count) { return false; }
        DealText deal = deals[index];
        DealData data = new DealData { owner = deal.owner, title = deal.Title, description = deal.Description, comment = deal.comment };
        int vulnerable = Array.IndexOf(Vulnerabilities, deal.Tag("Vulnerable"));
        record->boardNumber = record->dealNumber = deal.Number("Board");
        record->dealer = Seat(deal.Tag("Dealer"));
        record->vulnerability = vulnerable == 4 ? 0 : vulnerable == 5 ? 3 : vulnerable;
        record->criticalTrick = deal.Number("CriticalTrick");
        foreach (string token in deal.Section("Auction")) {
            int note = token.Length > 2 && token[0] == '=' ? Number(token.Trim('=')) : 0, call = Call(token);
            if (note >= 1 && note <= 3 && deal.notes.ContainsKey(note)) {
                data.footnoteCalls[note - 1] = data.calls.Count;
                data.footnotes[note - 1] = deal.notes[note];
            }
            if (token.ToUpperInvariant() == "AP") {
                while (data.calls.Count < 4 || data.calls.GetRange(data.calls.Count - 3, 3).Exists(c => c != Scoring.Pass)) { data.calls.Add(Scoring.Pass); }
            } else if (call >= 0) {
                data.calls.Add(call);
            }
        }
        data.plays = Plays(deal.Section("Play"), Seat(deal.Tag("Play")), Trump(data.calls));
        NativeRuntime.Release(ref record->data);
        record->data = NativeRuntime.Pin(data);
        return true;
    }

    /// <summary>The call the library deal on the table records next, if it is legal now; else a pass.</summary>
    internal static int SavedCall(TableSupervisor table) {
        int call = table.library != null && table.calls.Count < table.library.calls.Count ? table.library.calls[table.calls.Count] : Scoring.Pass;
        return table.IsLegalCall(call) ? call : Scoring.Pass;
    }

    /// <summary>The card the library deal on the table records next, if it is legal now; else the lowest legal card.</summary>
    internal static int SavedCard(TableSupervisor table) {
        List<int> legal = table.LegalCards();
        int card = table.library != null && table.plays.Count < table.library.plays.Count ? table.library.plays[table.plays.Count] : -1;
        return legal.Contains(card) ? card : legal[0];
    }

    internal static void ReadDealTitles(string path, List<string> titles, List<string> descriptions) {
        string text;
        foreach (DealText deal in DealText.Read(path, out text)) {
            titles.Add(deal.Title);
            descriptions.Add(deal.Description);
        }
    }

    internal static void DeleteDealFromFile(string path, int index) {
        string text;
        List<DealText> deals = DealText.Read(path, out text);
        if (index < 0 || index >= deals.Count) { return; }
        File.WriteAllText(path, text.Remove(deals[index].start, deals[index].end - deals[index].start));
    }

    /// <summary>Appends the record to a library file as a PBN game, with the extra tags Title,
    /// Description and CriticalTrick; footnotes are PBN notes on their calls.</summary>
    internal static void AppendDealToFile(sDealRecord* record, string path) {
        DealData data = NativeRuntime.Unpin<DealData>(record->data);
        StringBuilder text = new StringBuilder(File.Exists(path) && new FileInfo(path).Length > 0 ? Environment.NewLine : "");
        StringBuilder deal = new StringBuilder("N:");
        for (int seat = 0; seat < 4; seat++) {
            for (int card = 51; card >= 0; card--) {
                if (data.owner[card] == seat) { deal.Append(Ranks[card % 13]); }
                if (card % 13 == 0 && card > 0) { deal.Append('.'); }
            }
            deal.Append(seat < 3 ? " " : "");
        }
        Tag(text, "Board", record->boardNumber.ToString());
        Tag(text, "Dealer", Seats[record->dealer].ToString());
        Tag(text, "Vulnerable", Vulnerabilities[record->vulnerability]);
        Tag(text, "Deal", deal.ToString());
        Tag(text, "Title", data.title);
        Tag(text, "Description", data.description);
        Tag(text, "CriticalTrick", record->criticalTrick > 0 ? record->criticalTrick.ToString() : null);
        Tag(text, "Auction", Seats[record->dealer].ToString());
        for (int i = 0; i < data.calls.Count; i++) {
            int call = data.calls[i];
            text.Append(call == Scoring.Pass ? "Pass" : call == Scoring.Double ? "X" : call == Scoring.Redouble ? "XX" : Scoring.Level(call) + Strains[Scoring.Strain(call)]);
            for (int slot = 0; slot < 3; slot++) {
                if (data.footnoteCalls[slot] == i + 1) { text.Append(" =" + (slot + 1) + "="); }
            }
            text.Append(i % 4 == 3 || i == data.calls.Count - 1 ? Environment.NewLine : " ");
        }
        for (int slot = 0; slot < 3; slot++) {
            if (data.footnoteCalls[slot] > 0) { Tag(text, "Note", (slot + 1) + ":" + data.footnotes[slot]); }
        }
        if (data.plays.Count > 0) {
            int first = (data.declarer + 1) % 4, leader = first, trump = Trump(data.calls);
            Tag(text, "Play", Seats[first].ToString());
            for (int trick = 0; trick * 4 < data.plays.Count; trick++) {
                List<int> cards = data.plays.GetRange(trick * 4, Math.Min(4, data.plays.Count - trick * 4));
                string[] row = { "-", "-", "-", "-" };
                for (int k = 0; k < cards.Count; k++) { row[(leader + k - first + 4) % 4] = Suits[cards[k] / 13].ToString() + Ranks[cards[k] % 13]; }
                text.AppendLine(string.Join(" ", row));
                if (cards.Count == 4) { leader = (leader + TableSupervisor.TrickWinner(cards, trump)) % 4; }
            }
        }
        if (!string.IsNullOrEmpty(data.comment)) { text.Append('{').Append(data.comment).Append('}').AppendLine(); }
        File.AppendAllText(path, text.ToString());
    }

    private static void Tag(StringBuilder text, string name, string value) {
        if (string.IsNullOrEmpty(value)) { return; }
        text.Append('[').Append(name).Append(" \"").Append(value.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"]").AppendLine();
    }

    private static int Number(string text) {
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }

    private static int Seat(string seat) {
        return seat != null && seat.Length == 1 ? Seats.IndexOf(char.ToUpperInvariant(seat[0])) : -1;
    }

    /// <summary>A PBN call token as a call (0 pass, 1 X, 2 XX, level * 16 + strain); -1 for other tokens.</summary>
    private static int Call(string token) {
        token = token.TrimEnd('!', '?').ToUpperInvariant();
        if (token == "PASS" || token == "P") { return Scoring.Pass; }
        if (token == "X" || token == "XX") { return token == "X" ? Scoring.Double : Scoring.Redouble; }
        int strain = token.Length > 1 ? Array.IndexOf(Strains, token.Substring(1) == "N" ? "NT" : token.Substring(1)) : -1;
        return strain >= 0 && token[0] >= '1' && token[0] <= '7' ? (token[0] - '0') * 16 + strain : -1;
    }

    private static int Card(string token) {
        token = token.TrimEnd('!', '?').ToUpperInvariant();
        int suit = token.Length == 2 ? Suits.IndexOf(token[0]) : -1, rank = token.Length == 2 ? Ranks.IndexOf(token[1]) : -1;
        return suit < 0 || rank < 0 ? -1 : suit * 13 + rank;
    }

    private static int Trump(List<int> calls) {
        int last = calls.FindLast(c => c > Scoring.Redouble);
        return last > 0 ? Scoring.Strain(last) : 4;
    }

    /// <summary>The play in playing order from a PBN play section, whose rows hold one trick
    /// each with the cards in seat order from the opening leader.</summary>
    private static List<int> Plays(List<string> tokens, int first, int trump) {
        List<int> plays = new List<int>(), row = new List<int>();
        int leader = first;
        foreach (string token in tokens) {
            int card = Card(token);
            if (first < 0 || card < 0 && token != "-") { continue; }
            row.Add(card);
            if (row.Count < 4) { continue; }
            List<int> trick = new List<int>();
            for (int k = 0; k < 4 && row[(leader + k - first + 4) % 4] >= 0; k++) { trick.Add(row[(leader + k - first + 4) % 4]); }
            plays.AddRange(trick);
            if (trick.Count < 4) { break; }
            leader = (leader + TableSupervisor.TrickWinner(trick, trump)) % 4;
            row.Clear();
        }
        return plays;
    }

    /// <summary>The seat holding each card from a PBN deal ("N:S.H.D.C E S W"); null if it is not a full deal.</summary>
    internal static int[] Owners(string deal) {
        string[] hands = deal != null && deal.Length > 2 && deal[1] == ':' ? deal.Substring(2).Split((char[])null, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        int first = Seat(deal != null && deal.Length > 0 ? deal.Substring(0, 1) : null), missing = -1;
        if (hands.Length != 4 || first < 0) { return null; }
        int[] owner = new int[52];
        for (int c = 0; c < 52; c++) { owner[c] = -1; }
        for (int h = 0; h < 4; h++) {
            string[] suits = hands[h].Split('.');
            if (hands[h] == "-") { missing = (first + h) % 4; continue; }
            if (suits.Length != 4) { return null; }
            for (int s = 0; s < 4; s++) {
                foreach (char r in suits[s]) {
                    int rank = Ranks.IndexOf(char.ToUpperInvariant(r)), card = (3 - s) * 13 + rank;
                    if (rank < 0 || owner[card] >= 0) { return null; }
                    owner[card] = (first + h) % 4;
                }
            }
        }
        for (int c = 0; c < 52; c++) { owner[c] = owner[c] < 0 ? missing : owner[c]; }
        for (int seat = 0; seat < 4; seat++) {
            if (Array.FindAll(owner, o => o == seat).Length != 13) { return null; }
        }
        return owner;
    }
}

/// <summary>What a deal record holds beyond its fixed fields.</summary>
internal class DealData {
    /// <summary>The seat (0..3 = N,E,S,W) holding each card; index suit * 13 + rank - 2.</summary>
    public int[] owner = new int[52];
    public List<int> calls = new List<int>();
    public List<int> plays = new List<int>();
    public string comment = "", title = "", description = "";
    public int contract, declarer, doubling, tricksTaken, score;
    /// <summary>Up to three call footnotes: their texts and the 1-based index of the call (0 none).</summary>
    public string[] footnotes = { "", "", "" };
    public int[] footnoteCalls = new int[3];
}

/// <summary>One game of a library file in PBN text: its tags, the tokens of its sections, its notes
/// and commentary, and where its text lies in the file.</summary>
internal class DealText {
    internal readonly Dictionary<string, string> tags = new Dictionary<string, string>();
    internal readonly Dictionary<string, List<string>> sections = new Dictionary<string, List<string>>();
    internal readonly Dictionary<int, string> notes = new Dictionary<int, string>();
    internal string comment = "";
    internal int[] owner;
    internal int start, end;

    internal string Tag(string name) {
        string value;
        return tags.TryGetValue(name, out value) ? value : null;
    }

    internal string Title { get { return Tag("Title") ?? Tag("Event") ?? ""; } }

    internal string Description { get { return Tag("Description") ?? ""; } }

    internal int Number(string name) {
        int value;
        return int.TryParse(Tag(name), out value) ? value : 0;
    }

    internal List<string> Section(string name) {
        List<string> tokens;
        if (!sections.TryGetValue(name ?? "", out tokens)) { sections[name ?? ""] = tokens = new List<string>(); }
        return tokens;
    }

    /// <summary>The games of a file that hold a full deal; a game starts at a tag its predecessor already has.</summary>
    internal static List<DealText> Read(string path, out string text) {
        List<DealText> deals = new List<DealText>();
        text = File.Exists(path) ? File.ReadAllText(path) : "";
        DealText deal = null;
        string section = null;
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            int end = i;
            if (char.IsWhiteSpace(c)) { continue; }
            if (c == '%' || c == ';') {
                end = text.IndexOf('\n', i);
            } else if (c == '{') {
                end = text.IndexOf('}', i);
                end = end < 0 ? text.Length : end;
                if (deal != null) { deal.comment += (deal.comment.Length > 0 ? "\n" : "") + text.Substring(i + 1, end - i - 1).Trim(); }
            } else if (c == '[') {
                int j = i + 1;
                while (j < text.Length && !char.IsWhiteSpace(text[j]) && text[j] != '"' && text[j] != ']') { j++; }
                string name = text.Substring(i + 1, j - i - 1);
                StringBuilder value = new StringBuilder();
                while (j < text.Length && text[j] != '"' && text[j] != ']') { j++; }
                if (j < text.Length && text[j] == '"') {
                    for (j++; j < text.Length && text[j] != '"'; j++) {
                        if (text[j] == '\\' && j + 1 < text.Length) { j++; }
                        value.Append(text[j]);
                    }
                }
                end = text.IndexOf(']', Math.Min(j, text.Length));
                string v = value.ToString();
                int colon = v.IndexOf(':'), note;
                if (name == "Note") {
                    if (deal != null && colon > 0 && int.TryParse(v.Substring(0, colon), out note)) { deal.notes[note] = v.Substring(colon + 1); }
                } else {
                    if (deal == null || deal.tags.ContainsKey(name)) {
                        if (deal != null) { deal.end = i; }
                        deals.Add(deal = new DealText { start = i });
                    }
                    deal.tags[name] = v;
                }
                section = name;
            } else {
                while (end < text.Length && !char.IsWhiteSpace(text[end]) && "[{;".IndexOf(text[end]) < 0) { end++; }
                if (deal != null) { deal.Section(section).Add(text.Substring(i, end - i)); }
                end--;
            }
            i = end < 0 ? text.Length : end;
        }
        if (deal != null) { deal.end = text.Length; }
        foreach (DealText d in deals) { d.owner = NativeEngine.Owners(d.Tag("Deal")); }
        deals.RemoveAll(d => d.owner == null);
        return deals;
    }
}
