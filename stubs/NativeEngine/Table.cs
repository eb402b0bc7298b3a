// Stand-in for the native engine's table supervisor (CTableSupervisor) and the records the
// wrappers hand it. Not a bridge AI: it deals from the deal number, keeps the auction and the play
// by the rules, and scores the deal. Computer seats pass and play their lowest legal card, or
// follow the calls and cards recorded with a library deal on the table.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// A TableSupervisor, pinned behind the impl field of the CTableSupervisor that
/// ConstructTableSupervisor allocates, runs one table. ExecuteCommand passes each call, card or
/// step to Execute, which checks the phase and records the call or card. After each change, Sync
/// copies the phase, contract, doubling, legality flags and counts back into the native struct. At
/// the end of a deal, rubber and Chicago results post to a Rubber. Duplicate boards add IMPs to
/// running totals, and with duplicate replay the same deal is played a second time against the
/// first result. Dealing the last scored board again takes its result back out.
/// </summary>
public enum eCommandVariety { cv_None, cv_LoadDeal, cv_Call, cv_Play, cv_Step, cv_EndOfSession }

public enum eTableSupervisorState { ts_NoDeal, ts_Auction, ts_Play, ts_EndOfDeal }

[StructLayout(LayoutKind.Sequential)]
public struct sCommand {
    public eCommandVariety commandVariety;
    public int call;
    public int suit;
    public int rank;
    public int force;

    public void Dispose() { commandVariety = eCommandVariety.cv_None; }
}

[StructLayout(LayoutKind.Sequential)]
public struct sResult {
    public eCommandVariety commandVariety;
    public int resultErrorCode;
}

[StructLayout(LayoutKind.Sequential)]
public struct sDealSourceSpecification {
    public int dealSourceType;
    public int dealNumber;

    public void Dispose() { }
}

[StructLayout(LayoutKind.Sequential)]
public struct sOneDealAIDatabase {
    public int unused;
}

/// <summary>A block of four per-seat flags.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ln {
    public void* data;
}

[StructLayout(LayoutKind.Sequential)]
public struct sCard {
    public int suit;
    public int rank;
}

[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct CThreadCommunicator {
    [FieldOffset(0)] public int isExitRequested;
    [FieldOffset(4)] public int cancelParResult;
    [FieldOffset(24)] public byte stop;
    [FieldOffset(25)] public byte exit;

    public void Dispose() { }
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CTableSupervisor {
    public int IsInAuctionPhase, IsInPlayingPhase, InDuplicateReplay, isDealTrashed, isDoubleLegal, isRedoubleLegal;
    public int InternalState, CurrentPlayer, DummyPlayer, DeclarerPlayer, dealer;
    public int numberOfBids, numberOfSavedBids, minimumBidding, currentContract, finalContractTrumpSuit, doubling;
    public int firstTableDeclarerPlayer, firstTableContract, firstTableDoubling, firstTableTrumpSuit;
    public int firstTableNumberOfPlaysToTrick, firstTableNumberOfTricks, numberOfPlaysToTrick, numberOfTricks;
    public nint impl;

    public void Dispose() { NativeRuntime.Release(ref impl); }

    public void ExecuteCommand(sCommand* command, sResult* result) {
        result->resultErrorCode = NativeRuntime.Unpin<TableSupervisor>(impl).Execute(command);
        result->commandVariety = command->commandVariety;
    }

    public void CopyDuplicateMemoryTableTo(sDealRecord* record) {
        NativeRuntime.Unpin<TableSupervisor>(impl).CopyTo(record, true);
    }

    public void CopyRubberMemoryTableTo(sDealRecord* record) {
        NativeRuntime.Unpin<TableSupervisor>(impl).CopyTo(record, false);
    }
}

internal static unsafe partial class NativeEngine {
    internal static void CopyThreadCommunicator(CThreadCommunicator* dst, CThreadCommunicator* src) { *dst = *src; }

    internal static void ResetThreadCommunicator(CThreadCommunicator* tc) { *tc = default(CThreadCommunicator); }

    internal static CTableSupervisor* ConstructTableSupervisor(bool duplicateReplay) {
        CTableSupervisor* ts = (CTableSupervisor*)NativeRuntime.@new((uint)sizeof(CTableSupervisor));
        ts->impl = NativeRuntime.Pin(new TableSupervisor(ts, duplicateReplay));
        ts->currentContract = ts->doubling = Scoring.NoCall;
        ts->isDealTrashed = 1;
        return ts;
    }
}

/// <summary>One table: the deal, the auction, the play and the score.</summary>
internal unsafe class TableSupervisor {
    internal const int ErrorNone = 0, ErrorIllegal = 1, ErrorWrongState = 2;
    internal const int StateEndOfDeal = 0, StateAuction = 1, StatePlay = 2;

    private readonly CTableSupervisor* ts;
    private readonly bool duplicateReplay;
    internal readonly bool[] human = new bool[4];
    internal int gameType;
    internal int[] owner = new int[52];
    internal int board, vulnerability;
    internal readonly List<int> calls = new List<int>();
    internal readonly List<int> plays = new List<int>();
    internal int leader, declarer = 4, contract = Scoring.NoCall, doubling, tricksNS;
    internal DealData library;
    internal Duplicate firstTable;
    internal readonly Rubber rubber = new Rubber();
    internal int totalYou, totalOther, boards;
    private int countedBoard = -1, countedImps;

    internal TableSupervisor(CTableSupervisor* ts, bool duplicateReplay) {
        this.ts = ts;
        this.duplicateReplay = duplicateReplay;
    }

    internal static int Suit(int card) { return card / 13; }

    /// <summary>The seats' cards for a deal number: the same number always gives the same deal.</summary>
    internal static int[] Deal(ulong seed) {
        int[] cards = new int[52];
        for (int i = 0; i < 52; i++) { cards[i] = i; }
        ulong state = seed;
        for (int i = 51; i > 0; i--) {
            state += 0x9E3779B97F4A7C15UL;
            ulong z = state;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            z ^= z >> 31;
            int j = (int)(z % (ulong)(i + 1));
            int swap = cards[i]; cards[i] = cards[j]; cards[j] = swap;
        }
        int[] owners = new int[52];
        for (int i = 0; i < 52; i++) { owners[cards[i]] = i / 13; }
        return owners;
    }

    /// <summary>
    /// Turns the deal so that the hand with the most high-card points (the first from North on a
    /// tie) sits at the seat, as the best-hand list reads it: 0 leaves it as dealt, 1..4 = N, E, S, W.
    /// </summary>
    internal static int[] TurnBestHandTo(int[] owners, int seat) {
        if (seat < 1 || seat > 4) { return owners; }
        int best = 0;
        for (int s = 1; s < 4; s++) {
            if (NativeEngine.HighCardPoints(owners, s) > NativeEngine.HighCardPoints(owners, best)) { best = s; }
        }
        int[] turned = new int[52];
        for (int c = 0; c < 52; c++) { turned[c] = (owners[c] + seat + 3 - best) % 4; }
        return turned;
    }

    internal static ulong Seed(int dealNumber, string longNumber) {
        if (string.IsNullOrEmpty(longNumber)) { return (ulong)dealNumber; }
        ulong hash = 14695981039346656037UL;
        foreach (char c in longNumber.Trim()) { hash = (hash ^ c) * 1099511628211UL; }
        return hash;
    }

    internal bool Auction { get { return ts->InternalState == StateAuction; } }

    internal bool Playing { get { return ts->InternalState == StatePlay; } }

    internal void Load(int dealNumber, string longNumber, int[] owners, int dealer, int vulnerable) {
        owner = owners ?? Deal(Seed(dealNumber, longNumber));
        board = dealNumber;
        ts->dealer = dealer >= 0 ? dealer : (Math.Max(dealNumber, 1) - 1) % 4;
        rubber.chicago = gameType == 2;
        if (IsRubber) {
            rubber.Undo(dealNumber);
        } else if (dealNumber == countedBoard) {
            Uncount();
        }
        vulnerability = vulnerable >= 0 ? vulnerable : IsRubber ? rubber.Vulnerability(ts->dealer) : Scoring.Vulnerability(dealNumber);
        ts->InDuplicateReplay = 0;
        ts->isDealTrashed = 0;
        firstTable = null;
        Restart();
    }

    internal bool IsRubber { get { return gameType == 0 || gameType == 2; } }

    private void Restart() {
        calls.Clear();
        plays.Clear();
        contract = Scoring.NoCall;
        declarer = 4;
        doubling = 0;
        tricksNS = 0;
        ts->InternalState = StateAuction;
        ts->CurrentPlayer = ts->dealer;
        Sync();
    }

    internal int Execute(sCommand* command) {
        switch (command->commandVariety) {
            case eCommandVariety.cv_Call:
                return Auction ? Call(command->call) : ErrorWrongState;
            case eCommandVariety.cv_Play:
                return Playing ? Play(command->suit * 13 + RankIndex(command->rank)) : ErrorWrongState;
            case eCommandVariety.cv_Step:
                if (ts->InternalState == StateEndOfDeal) { return ErrorWrongState; }
                if (IsHumanTurn && command->force == 0) { return ErrorWrongState; }
                return Auction ? Call(NativeEngine.SavedCall(this)) : Play(NativeEngine.SavedCard(this));
            default:
                return ErrorNone;
        }
    }

    internal static int RankIndex(int rank) {
        int index = 0;
        while (index < 12 && (1 << index) != rank) { index++; }
        return index;
    }

    internal bool IsHumanTurn {
        get {
            if (ts->InternalState == StateEndOfDeal) { return false; }
            int seat = ts->CurrentPlayer;
            bool humanSeat = human[seat];
            // A human on the declaring side plays both declarer's and dummy's cards.
            if (Playing && (seat == declarer || seat == ts->DummyPlayer)) { humanSeat = human[declarer] || human[ts->DummyPlayer]; }
            return humanSeat && ts->InDuplicateReplay == 0;
        }
    }

    private int LastBid() {
        for (int i = calls.Count - 1; i >= 0; i--) { if (calls[i] > Scoring.Redouble) { return i; } }
        return -1;
    }

    /// <summary>Whether a call is legal now: bids must outrank the last bid, doubles go on an
    /// opponent's undoubled bid, redoubles on an opponent's double.</summary>
    internal bool IsLegalCall(int call) {
        if (call == Scoring.Pass) { return true; }
        int last = LastBid();
        if (call == Scoring.Double) { return last >= 0 && (calls.Count - last) % 2 == 1 && DoublingSince(last) == 0; }
        if (call == Scoring.Redouble) { return last >= 0 && DoublingSince(last) == Scoring.Double && LastDoubleByOpponent(last); }
        int level = Scoring.Level(call), strain = Scoring.Strain(call);
        if (level < 1 || level > 7 || strain > 4) { return false; }
        return last < 0 || call > calls[last];
    }

    private int DoublingSince(int bid) {
        int value = 0;
        for (int i = bid + 1; i < calls.Count; i++) { if (calls[i] != Scoring.Pass) { value = calls[i]; } }
        return value;
    }

    private bool LastDoubleByOpponent(int bid) {
        for (int i = calls.Count - 1; i > bid; i--) {
            if (calls[i] == Scoring.Double) { return (calls.Count - i) % 2 == 1; }
        }
        return false;
    }

    private int Call(int call) {
        if (!IsLegalCall(call)) { return ErrorIllegal; }
        calls.Add(call);
        int last = LastBid();
        int passes = 0;
        for (int i = calls.Count - 1; i >= 0 && calls[i] == Scoring.Pass; i--) { passes++; }
        if (last < 0 && passes == 4) {
            EndOfDeal();
            return ErrorNone;
        }
        if (last >= 0 && passes == 3) {
            contract = calls[last];
            doubling = DoublingSince(last);
            int side = (ts->dealer + last) % 2;
            for (int i = side == ts->dealer % 2 ? 0 : 1; i <= last; i += 2) {
                if (calls[i] > Scoring.Redouble && Scoring.Strain(calls[i]) == Scoring.Strain(contract)) {
                    declarer = (ts->dealer + i) % 4;
                    break;
                }
            }
            leader = (declarer + 1) % 4;
            ts->InternalState = StatePlay;
            ts->CurrentPlayer = leader;
        } else {
            ts->CurrentPlayer = (ts->CurrentPlayer + 1) % 4;
        }
        Sync();
        return ErrorNone;
    }

    internal int Trump { get { return contract == Scoring.NoCall || contract == Scoring.Pass ? 4 : Scoring.Strain(contract); } }

    private bool Played(int card) { return plays.Contains(card); }

    /// <summary>The current player's legal cards, lowest first: he must follow suit when he can.</summary>
    internal List<int> LegalCards() {
        int seat = ts->CurrentPlayer;
        List<int> held = new List<int>();
        for (int c = 0; c < 52; c++) { if (owner[c] == seat && !Played(c)) { held.Add(c); } }
        int inTrick = plays.Count % 4;
        if (inTrick > 0) {
            int led = Suit(plays[plays.Count - inTrick]);
            List<int> follow = held.FindAll(c => Suit(c) == led);
            if (follow.Count > 0) { held = follow; }
        }
        held.Sort((a, b) => a % 13 != b % 13 ? a % 13 - b % 13 : a - b);
        return held;
    }

    /// <summary>The position (0..3) in a trick of the card that wins it.</summary>
    internal static int TrickWinner(IList<int> trick, int trump) {
        int best = 0;
        for (int i = 1; i < trick.Count; i++) {
            int c = trick[i], b = trick[best];
            bool beats = Suit(c) == Suit(b) ? c > b : Suit(c) == trump;
            if (beats) { best = i; }
        }
        return best;
    }

    private int Play(int card) {
        if (!LegalCards().Contains(card)) { return ErrorIllegal; }
        plays.Add(card);
        if (plays.Count % 4 == 0) {
            List<int> trick = plays.GetRange(plays.Count - 4, 4);
            int winner = (leader + TrickWinner(trick, Trump)) % 4;
            if (winner % 2 == 0) { tricksNS++; }
            leader = winner;
            ts->CurrentPlayer = winner;
            if (plays.Count == 52) {
                EndOfDeal();
                return ErrorNone;
            }
        } else {
            ts->CurrentPlayer = (ts->CurrentPlayer + 1) % 4;
        }
        Sync();
        return ErrorNone;
    }

    internal int DeclarerTricks { get { return declarer % 2 == 0 ? tricksNS : plays.Count / 4 - tricksNS; } }

    /// <summary>The north-south score of the deal as it stands.</summary>
    internal int ScoreNS(out int trickScore, out int overUnder, out int bonus) {
        trickScore = overUnder = bonus = 0;
        if (declarer > 3) { return 0; }
        int score = Scoring.Duplicate(contract, doubling, Scoring.IsVulnerable(vulnerability, declarer), DeclarerTricks, out trickScore, out overUnder, out bonus);
        return declarer % 2 == 0 ? score : -score;
    }

    private void EndOfDeal() {
        ts->InternalState = StateEndOfDeal;
        Sync();
        if (IsRubber) {
            if (ts->InDuplicateReplay == 0) { rubber.Record(this); }
            return;
        }
        if (duplicateReplay && ts->InDuplicateReplay == 0) {
            firstTable = new Duplicate(this);
            ts->firstTableDeclarerPlayer = declarer;
            ts->firstTableContract = contract;
            ts->firstTableDoubling = ts->doubling;
            ts->firstTableTrumpSuit = Trump;
            ts->firstTableNumberOfTricks = plays.Count / 4;
            ts->firstTableNumberOfPlaysToTrick = plays.Count % 4;
            ts->InDuplicateReplay = 1;
            Restart();
            return;
        }
        Duplicate table = new Duplicate(this);
        int you = (firstTable ?? table).score, other = firstTable != null ? table.score : you;
        int imps = Scoring.Imps(you - other);
        boards++;
        if (imps > 0) { totalYou += imps; } else { totalOther -= imps; }
        countedBoard = board;
        countedImps = imps;
    }

    /// <summary>Takes back the last board's result from the totals when that board is dealt again.</summary>
    private void Uncount() {
        boards--;
        if (countedImps > 0) { totalYou -= countedImps; } else { totalOther += countedImps; }
        countedBoard = -1;
    }

    private void Sync() {
        bool auction = ts->InternalState == StateAuction, play = ts->InternalState == StatePlay;
        ts->IsInAuctionPhase = auction ? 1 : 0;
        ts->IsInPlayingPhase = play ? 1 : 0;
        ts->numberOfBids = calls.Count;
        ts->numberOfTricks = plays.Count / 4;
        ts->numberOfPlaysToTrick = plays.Count % 4;
        int last = LastBid();
        ts->currentContract = declarer < 4 ? contract : last >= 0 ? calls[last] : Scoring.NoCall;
        ts->minimumBidding = last >= 0 ? Math.Min(calls[last] + (calls[last] % 16 == 4 ? 12 : 1), 116) : 16;
        int dbl = last >= 0 ? DoublingSince(last) : 0;
        ts->doubling = dbl == 0 ? Scoring.NoCall : dbl;
        ts->isDoubleLegal = auction && IsLegalCall(Scoring.Double) ? 1 : 0;
        ts->isRedoubleLegal = auction && IsLegalCall(Scoring.Redouble) ? 1 : 0;
        ts->DeclarerPlayer = declarer;
        ts->DummyPlayer = declarer < 4 ? (declarer + 2) % 4 : 4;
        ts->finalContractTrumpSuit = Trump;
    }

    /// <summary>Copies the deal into a record; with duplicate, as the first table (the human's) played it.</summary>
    internal void CopyTo(sDealRecord* record, bool duplicate) {
        Duplicate table = duplicate ? firstTable : new Duplicate(this);
        DealData data = NativeRuntime.Unpin<DealData>(record->data);
        record->dealNumber = board;
        record->boardNumber = board;
        record->dealer = ts->dealer;
        record->vulnerability = vulnerability;
        record->NumberOfTricks = table.plays.Count / 4;
        record->NumberOfPlaysToTrick = table.plays.Count % 4;
        Array.Copy(owner, data.owner, 52);
        data.calls = new List<int>(table.calls);
        data.plays = new List<int>(table.plays);
        data.contract = table.contract;
        data.declarer = table.declarer;
        data.doubling = table.doubling;
        data.tricksTaken = table.tricks;
        data.score = table.score;
        if (library != null) {
            data.comment = library.comment;
            data.title = library.title;
            data.description = library.description;
        }
    }

    /// <summary>Puts a recorded deal on the table, with its hands, dealer and vulnerability.</summary>
    internal void Load(sDealRecord* record) {
        library = NativeRuntime.Unpin<DealData>(record->data);
        Load(record->dealNumber, null, (int[])library.owner.Clone(), record->dealer, record->vulnerability);
    }
}

/// <summary>One table's result of a duplicate board, as the score frame shows it.</summary>
internal class Duplicate {
    internal readonly int trickScore, overUnder, bonus, score, contract, doubling, declarer, tricks;
    internal readonly List<int> calls, plays;

    internal Duplicate(TableSupervisor table) {
        score = table.ScoreNS(out trickScore, out overUnder, out bonus);
        contract = table.declarer < 4 ? table.contract : Scoring.Pass;
        doubling = table.doubling;
        declarer = table.declarer;
        tricks = table.declarer < 4 ? table.DeclarerTricks : 0;
        calls = new List<int>(table.calls);
        plays = new List<int>(table.plays);
    }
}

/// <summary>
/// The running rubber, or Chicago: points above and below the line, games won, deals played. A
/// Chicago is four deals; each game made scores its bonus at once, and a part-score made on the
/// fourth deal scores 100.
/// </summary>
internal class Rubber {
    internal readonly List<string>[] above = { new List<string>(), new List<string>() };
    internal readonly List<int>[] below = { new List<int> { 0 }, new List<int> { 0 } };
    internal readonly int[] games = new int[2];
    internal bool chicago;
    private int deals;

    private Rubber before;
    private int recordedBoard = -1;

    internal bool Finished { get { return chicago ? deals == 4 : games[0] == 2 || games[1] == 2; } }

    /// <summary>
    /// The next deal's vulnerability. Rubber: a side that has won a game. Chicago, by the deal:
    /// none, the dealer's side, the dealer's side, both.
    /// </summary>
    internal int Vulnerability(int dealer) {
        if (Finished) { return 0; }
        if (chicago) { return deals == 0 ? 0 : deals == 3 ? 3 : 1 + dealer % 2; }
        return (games[0] > 0 ? 1 : 0) + (games[1] > 0 ? 2 : 0);
    }

    /// <summary>Takes back the last deal's result when that board is dealt again.</summary>
    internal void Undo(int board) {
        if (board != recordedBoard) { return; }
        before.CopyTo(this);
        recordedBoard = -1;
    }

    private void CopyTo(Rubber target) {
        for (int s = 0; s < 2; s++) {
            target.above[s].Clear();
            target.above[s].AddRange(above[s]);
            target.below[s].Clear();
            target.below[s].AddRange(below[s]);
            target.games[s] = games[s];
        }
        target.deals = deals;
    }

    internal void Record(TableSupervisor table) {
        before = new Rubber();
        CopyTo(before);
        recordedBoard = table.board;
        if (Finished) { Reset(); }
        deals++;
        int declarer = table.declarer;
        if (declarer > 3) { return; }
        int side = declarer % 2, other = 1 - side;
        bool vulnerable = chicago ? Scoring.IsVulnerable(table.vulnerability, declarer) : games[side] > 0;
        Honours(table);
        int contract = table.contract, level = Scoring.Level(contract), tricks = table.DeclarerTricks;
        if (tricks < level + 6) {
            above[other].Add(Scoring.Undertricks(level + 6 - tricks, table.doubling, vulnerable).ToString());
            return;
        }
        int points = Scoring.TrickPoints(level, Scoring.Strain(contract), table.doubling);
        int game = below[side].Count - 1;
        below[side][game] += points;
        int extra = Scoring.Overtricks(tricks - level - 6, Scoring.Strain(contract), table.doubling, vulnerable) + 50 * table.doubling;
        if (level == 6) { extra += vulnerable ? 750 : 500; }
        if (level == 7) { extra += vulnerable ? 1500 : 1000; }
        if (extra > 0) { above[side].Add(extra.ToString()); }
        if (below[side][game] >= 100) {
            games[side]++;
            if (!chicago && games[side] == 2) {
                above[side].Add((games[other] == 0 ? 700 : 500).ToString());
            } else {
                if (chicago) { above[side].Add(vulnerable ? "500" : "300"); }
                below[0].Add(0);
                below[1].Add(0);
            }
        } else if (chicago && deals == 4) {
            above[side].Add("100");
        }
    }

    /// <summary>
    /// Honours, above the line for the side whose hand holds them: four of the five trump
    /// honours 100, all five 150; at notrump the four aces 150.
    /// </summary>
    private void Honours(TableSupervisor table) {
        int strain = Scoring.Strain(table.contract);
        for (int seat = 0; seat < 4; seat++) {
            int held = 0;
            for (int rank = 8; rank < 13; rank++) {
                if (strain < 4 && table.owner[strain * 13 + rank] == seat) { held++; }
            }
            for (int suit = 0; suit < 4; suit++) {
                if (strain == 4 && table.owner[suit * 13 + 12] == seat) { held++; }
            }
            int points = strain == 4 ? (held == 4 ? 150 : 0) : held == 5 ? 150 : held == 4 ? 100 : 0;
            if (points > 0) { above[seat % 2].Add(points.ToString()); }
        }
    }

    private void Reset() {
        for (int s = 0; s < 2; s++) {
            above[s].Clear();
            below[s].Clear();
            below[s].Add(0);
            games[s] = 0;
        }
        deals = 0;
    }
}
