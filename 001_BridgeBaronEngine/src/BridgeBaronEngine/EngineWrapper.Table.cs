using System;
using System.Collections.Generic;
using System.Text;

namespace BridgeBaronEngine {
    public partial class EngineWrapper {
        /// <summary>Result codes of initEngine.</summary>
        public enum EngineInitStatus {
            EngineInitStatusNoError = 0,
            EngineInitStatusError = 1
        }

        /// <summary>Values of InternalState. Before the first deal the state is EndOfDeal.</summary>
        public enum EngineState {
            EngineStateEndOfDeal = 0,
            EngineStateAuction = 1,
            EngineStatePlay = 2
        }

        private readonly string[] conventionCards = new string[2];
        private readonly string[] signalingAgreements = new string[2];

        /// <summary>
        /// Creates the table and every native object this wrapper owns. With duplicateReplay, a
        /// duplicate board is replayed by the computer at the second table once the first ends.
        /// </summary>
        public unsafe EngineWrapper(bool duplicateReplay) {
            m_pTS = NativeEngine.ConstructTableSupervisor(duplicateReplay);
            m_pTC = (CThreadCommunicator*)NativeRuntime.@new((uint)sizeof(CThreadCommunicator));
            tc = new ThreadCommunicator();
            tc.tc = m_pTC;
            _dr = new DealRecordWrapper();
            currentdeal = NativeEngine.ConstructDealRecord((sDealRecord*)NativeRuntime.@new(268u));
            command = (sCommand*)NativeRuntime.@new((uint)sizeof(sCommand));
            result = (sResult*)NativeRuntime.@new((uint)sizeof(sResult));
            playerType = (ln*)NativeRuntime.@new((uint)sizeof(ln));
            playerType->data = NativeRuntime.@new(4u);
            supervisedArray = (ln*)NativeRuntime.@new((uint)sizeof(ln));
            supervisedArray->data = NativeRuntime.@new(4u);
            dealSourceSpec = (sDealSourceSpecification*)NativeRuntime.@new((uint)sizeof(sDealSourceSpecification));
            lastToPlayBid = 4;
        }

        private unsafe TableSupervisor Table {
            get { return NativeRuntime.Unpin<TableSupervisor>(m_pTS->impl); }
        }

        /// <summary>Keeps the convention card and signalling agreements of a pair (0 NS, 1 EW).</summary>
        public void setPairProfile(int pair, string conventionCardPath, string signalingAgreementPath, int profile, int pointCount, int overcallRisk, int preemptRisk, int openingRisk, bool transient) {
            conventionCards[pair] = conventionCardPath;
            signalingAgreements[pair] = signalingAgreementPath;
        }

        /// <summary>Starts the table for a game type with a human at each seat (N, E, S, W) set true.</summary>
        public unsafe int initEngine(int gameType, bool humanNorth, bool humanEast, bool humanSouth, bool humanWest) {
            bool[] human = { humanNorth, humanEast, humanSouth, humanWest };
            for (int seat = 0; seat < 4; seat++) {
                Table.human[seat] = human[seat];
                ((byte*)playerType->data)[seat] = (byte)(human[seat] ? 1 : 0);
            }
            Table.gameType = gameType;
            return (int)EngineInitStatus.EngineInitStatusNoError;
        }

        /// <summary>
        /// Deals a deal by its number (or its long number) and returns the short deal number. A
        /// random deal type (dealSourceType) deals the first number from dealNumber on that fits
        /// it; the hand with the most points is turned to the seat rotation (0 as dealt, 1..4 = N, E,
        /// S, W), and seat deals (0..3 = N, E, S, W; 4: the board's dealer).
        /// </summary>
        public unsafe int loadDeal(int dealNumber, string longDealNumber, int rotation, int seat, int dealSourceType, bool computerCanClaim) {
            this.computerCanClaim = computerCanClaim;
            if (string.IsNullOrEmpty(longDealNumber)) { dealNumber = NativeEngine.FindDeal(dealNumber, dealSourceType); }
            dealSourceSpec->dealSourceType = dealSourceType;
            dealSourceSpec->dealNumber = dealNumber;
            Table.library = null;
            int[] owners = TableSupervisor.TurnBestHandTo(TableSupervisor.Deal(TableSupervisor.Seed(dealNumber, longDealNumber)), rotation);
            Table.Load(dealNumber, longDealNumber, owners, seat >= 0 && seat < 4 ? seat : -1, -1);
            trickend = trickstart = false;
            lastToPlayBid = 4;
            return dealNumber;
        }

        /// <summary>Puts deal index (0-based) of a library file on the table.</summary>
        public unsafe bool loadLoadDealFromPPL(string dealsFile, int index, bool isPPL) {
            if (!NativeEngine.LoadDealFromFile(currentdeal, dealsFile, index, isPPL)) { return false; }
            NativeEngine.LoadDealFromFile(_dr.dr, dealsFile, index, isPPL);
            Table.Load(currentdeal);
            trickend = trickstart = false;
            lastToPlayBid = 4;
            return true;
        }

        /// <summary>Vulnerability of the deal on the table: 0 none, 1 north-south, 2 east-west, 3 both.</summary>
        public int Vulnerability {
            get { return Table.vulnerability; }
        }

        /// <summary>The cards a seat was dealt, played ones included.</summary>
        public List<wCard> GetHand(int seat) {
            List<wCard> hand = new List<wCard>();
            for (int card = 0; card < 52; card++) {
                if (Table.owner[card] == seat) { hand.Add(new wCard(card / 13, 1 << card % 13)); }
            }
            return hand;
        }

        /// <summary>
        /// Deals the given hands (owners[suit * 13 + r] = seat 0..3) with a dealer and vulnerability,
        /// keeping the deal number, and starts the auction again.
        /// </summary>
        public void loadHands(int[] owners, int dealer, int vulnerability) {
            Table.Load(Table.board, null, (int[])owners.Clone(), dealer, vulnerability);
            trickend = trickstart = false;
            lastToPlayBid = 4;
        }

        private unsafe int Execute(eCommandVariety variety) {
            command->commandVariety = variety;
            m_pTS->ExecuteCommand(command, result);
            return result->resultErrorCode;
        }

        /// <summary>Makes the next computer call or play; with force, also for a human seat.</summary>
        public unsafe bool stepForward(bool force) {
            command->force = force ? 1 : 0;
            return Execute(eCommandVariety.cv_Step) == TableSupervisor.ErrorNone;
        }

        public unsafe void forceCall(int call, bool alert) {
            command->call = call;
            Execute(eCommandVariety.cv_Call);
        }

        /// <summary>Plays a card for the player on turn; false when the card is not legal.</summary>
        public unsafe bool forcePlay(int suit, int rank, bool fromHint) {
            command->suit = suit;
            command->rank = rank;
            return Execute(eCommandVariety.cv_Play) == TableSupervisor.ErrorNone;
        }

        public bool IsHumanTurn {
            get { return Table.IsHumanTurn; }
        }

        /// <summary>The card suggested for the player on turn: his first legal card, or with savedLine the library deal's recorded card.</summary>
        public unsafe wCard getPlayHint(int player, bool humanOnly, bool savedLine) {
            if (!Table.Playing || humanOnly && !IsHumanTurn) { return null; }
            int card = savedLine ? NativeEngine.SavedCard(Table) : Table.LegalCards()[0];
            return new wCard(card / 13, 1 << card % 13);
        }

        /// <summary>The call suggested for the player on turn: the library deal's recorded call, else a pass.</summary>
        public int getExtraCallHint() {
            return NativeEngine.SavedCall(Table);
        }

        /// <summary>
        /// The bidding flowchart of the situation the player on turn is in: the opening, an
        /// overcall of the opponents' opening, a response to partner's opening, or the opener's
        /// rebid.
        /// </summary>
        public unsafe string HintFlowchartName {
            get {
                List<int> calls = Table.calls;
                int first = calls.FindIndex(call => call > Scoring.Redouble);
                if (first < 0) { return "Opening"; }
                int distance = (calls.Count - first) % 4;
                if (distance % 2 == 1) { return "Overcall"; }
                if (distance == 2) { return Scoring.Strain(calls[first]) == 4 ? "RespNT" : "RespSuit"; }
                return "OpenRbd";
            }
        }

        /// <summary>
        /// The yes/no answers through the hint's flowchart. The stand-in's hint does not come from
        /// a flowchart, so there are none.
        /// </summary>
        public string HintFlowchartPath {
            get { return ""; }
        }

        /// <summary>
        /// Whether the card is the one the library deal records at this point of the play, or one
        /// of equal value: a card of the same suit and hand with only cards of that hand, or cards
        /// already played, between them.
        /// </summary>
        public bool IsCardEquivalentToSavedCard(int suit, int rank) {
            TableSupervisor table = Table;
            if (table.library == null || table.plays.Count >= table.library.plays.Count) { return false; }
            int saved = table.library.plays[table.plays.Count], card = suit * 13 + TableSupervisor.RankIndex(rank);
            if (TableSupervisor.Suit(saved) != suit || table.owner[saved] != table.owner[card]) { return false; }
            for (int c = Math.Min(saved, card) + 1; c < Math.Max(saved, card); c++) {
                if (table.owner[c] != table.owner[card] && !table.plays.Contains(c)) { return false; }
            }
            return true;
        }

        public IEnumerable<int> Calls {
            get { return new List<int>(Table.calls); }
        }

        /// <summary>The auction at the first table (the human's) of a duplicate board the computer has replayed.</summary>
        public IEnumerable<int> FirstTableCalls {
            get { return Table.firstTable != null ? new List<int>(Table.firstTable.calls) : new List<int>(); }
        }

        /// <summary>The recorded auction of the library deal on the table.</summary>
        public IEnumerable<int> PPLCalls {
            get { return Table.library != null ? new List<int>(Table.library.calls) : new List<int>(); }
        }

        public string DealComments {
            get { return Table.library != null ? Table.library.comment : ""; }
        }

        public string DealDescription {
            get { return Table.library != null ? Table.library.description : ""; }
        }

        /// <summary>Tricks over or under the contract: "=", "+1", "-2"; empty when passed out.</summary>
        public string TricksOverUnder {
            get {
                TableSupervisor table = Table;
                if (table.declarer > 3) { return ""; }
                int over = table.DeclarerTricks - Scoring.Level(table.contract) - 6;
                return over == 0 ? "=" : over > 0 ? "+" + over : over.ToString();
            }
        }

        /// <summary>The hand of the human at the table ("Your hand"), or with none, of the player on turn.</summary>
        public unsafe HandEvaluationData CurrentPlayerHandEvaluation {
            get {
                sHandEvaluationData data;
                NativeEngine.ConstructHandEvaluationData(&data);
                int human = Array.IndexOf(Table.human, true);
                NativeEngine.EvaluateHand(&data, Table.owner, human >= 0 ? human : m_pTS->CurrentPlayer);
                return new HandEvaluationData(&data);
            }
        }

        private static wCard CardAt(List<int> plays, int trick, int pos) {
            int index = trick * 4 + pos;
            if (trick < 0 || pos < 0 || pos > 3 || index >= plays.Count) { return null; }
            return new wCard(plays[index] / 13, 1 << plays[index] % 13);
        }

        public wCard GetPlayArray(int trick, int pos) {
            return CardAt(Table.plays, trick, pos);
        }

        public wCard GetFirstTablePlayArray(int trick, int pos) {
            return Table.firstTable != null ? CardAt(Table.firstTable.plays, trick, pos) : null;
        }

        private static string Json(params string[] pairs) {
            StringBuilder json = new StringBuilder("{");
            for (int i = 0; i < pairs.Length; i += 2) {
                if (i > 0) { json.Append(','); }
                json.Append('"').Append(pairs[i]).Append("\":\"").Append((pairs[i + 1] ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n")).Append('"');
            }
            return json.Append('}').ToString();
        }

        private static string ContractText(Duplicate table) {
            if (table.declarer > 3) { return "Pass"; }
            string[] strains = { "\u2663", "\u2666", "\u2665", "\u2660", "NT" };
            string[] seats = { "N", "E", "S", "W" };
            return Scoring.Level(table.contract) + strains[Scoring.Strain(table.contract)] + (table.doubling == 2 ? "XX" : table.doubling == 1 ? "X" : "") + " " + seats[table.declarer];
        }

        /// <summary>The score of this table's result: trick score, over/undertricks, bonus, NS score.</summary>
        public string getMatchScore() {
            Duplicate table = new Duplicate(Table);
            return Json("t1t", table.trickScore.ToString(), "t1o", table.overUnder.ToString(), "t1b", table.bonus.ToString(), "ys", table.score.ToString());
        }

        /// <summary>
        /// Both tables of a duplicate board (t1 the player's, t2 the replay), the north-south
        /// score at each, the difference and its IMPs for the side that gained them, and the totals.
        /// </summary>
        public string getDuplicateScore() {
            TableSupervisor supervisor = Table;
            Duplicate second = new Duplicate(supervisor), first = supervisor.firstTable ?? second;
            bool replayed = supervisor.firstTable != null;
            int difference = replayed ? first.score - second.score : 0, imps = Scoring.Imps(difference);
            return Json("t1t", first.trickScore.ToString(), "t1o", first.overUnder.ToString(), "t1b", first.bonus.ToString(), "t1c", ContractText(first),
                "t2t", replayed ? second.trickScore.ToString() : "", "t2o", replayed ? second.overUnder.ToString() : "", "t2b", replayed ? second.bonus.ToString() : "", "t2c", replayed ? ContractText(second) : "",
                "nb", supervisor.boards.ToString(), "ys", first.score.ToString(), "bs", replayed ? second.score.ToString() : "",
                "yd", difference > 0 ? difference.ToString() : "", "bd", difference < 0 ? (-difference).ToString() : "",
                "yi", imps > 0 ? imps.ToString() : "", "bi", imps < 0 ? (-imps).ToString() : "",
                "yt", supervisor.totalYou.ToString(), "bt", supervisor.totalOther.ToString());
        }

        /// <summary>The rubber so far: entries above the line, each game's points below it and the total, per side.</summary>
        public string getRubberScore() {
            Rubber rubber = Table.rubber;
            List<string> pairs = new List<string> { "nsa", string.Join("\n", rubber.above[0].ToArray()), "ewa", string.Join("\n", rubber.above[1].ToArray()), "contract", "" };
            string[] sides = { "ns", "ew" };
            for (int side = 0; side < 2; side++) {
                for (int game = 0; game < 3; game++) {
                    List<int> below = rubber.below[side];
                    pairs.Add(sides[side] + "g" + (game + 1));
                    pairs.Add(game < below.Count && (below[game] > 0 || game < below.Count - 1) ? below[game].ToString() : "");
                    pairs.Add(sides[side] + "cg" + (game + 1));
                    pairs.Add("");
                }
                int total = 0;
                foreach (string points in rubber.above[side]) { total += int.Parse(points); }
                foreach (int points in rubber.below[side]) { total += points; }
                pairs.Add(sides[side] + "total");
                pairs.Add(total.ToString());
            }
            return Json(pairs.ToArray());
        }

        /// <summary>The notrump ranges: 0/1 the lower and upper 1NT limit, 3/4 those of 2NT.</summary>
        public int getNTLimit(int limit) {
            switch (limit) {
                case 0: return 15;
                case 1: return 17;
                case 3: return 20;
                default: return 21;
            }
        }
    }
}
