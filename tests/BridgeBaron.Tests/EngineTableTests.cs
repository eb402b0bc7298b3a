/*
 * Plays bridge deals through EngineWrapper and checks the auction and play rules, deal selection,
 * and duplicate, rubber and Chicago scores. Each test starts an engine with initEngine, naming the
 * scoring type and the human seats, then loads a deal by number with loadDeal or from a PBN file
 * with loadLoadDealFromPPL. Calls go in through forceCall or stepForward and cards through
 * forcePlay, mostly with the card getPlayHint gives, and results come back as properties and JSON
 * score strings. Every test builds its own engines, so no table state passes between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridgeBaronEngine;
using Xunit;

namespace BridgeBaron.Tests {
    public class EngineTableTests {
        /// <summary>
        /// Pass, double and redouble lie below 16, under every bid; NoCall, 133, lies above the
        /// highest bid, Bid(7, 4) = 116, and is the Doubling of an undoubled contract.
        /// </summary>
        const int Pass = 0, Dbl = 1, Rdbl = 2, NoCall = 133;
        const int Rubber = 0, Duplicate = 1, Chicago = 2;

        /// <summary>
        /// Level times 16 plus strain: Bid(1, 4), the 1NT of these tests, is 20; the test comments
        /// use strain 3 for spades and 4 for no trump.
        /// </summary>
        static int Bid(int level, int strain) { return level * 16 + strain; }

        /// <summary>
        /// Asserts that the engine starts without error and that loadDeal deals the very number
        /// asked for; with other deal options it may return a later one, as the deal options test
        /// shows.
        /// </summary>
        static EngineWrapper Table(int deal, bool humanN, bool humanE, bool humanS, bool humanW) {
            EngineWrapper ts = new EngineWrapper(false);
            Assert.Equal((int)EngineWrapper.EngineInitStatus.EngineInitStatusNoError, ts.initEngine(Duplicate, humanN, humanE, humanS, humanW));
            Assert.Equal(deal, ts.loadDeal(deal, null, 0, 4, 0, false));
            return ts;
        }

        /// <summary>
        /// Each card counts Log2 of its rank less 8, floored at zero: rank 4096 counts 4, 1024
        /// counts 2, 512 counts 1, and any rank below 512 counts 0.
        /// </summary>
        static int Points(EngineWrapper ts, int seat) {
            return ts.GetHand(seat).Sum(c => Math.Max(0, System.Numerics.BitOperations.Log2((uint)c.Rank) - 8));
        }

        static void Auction(EngineWrapper ts, params int[] calls) {
            foreach (int call in calls) {
                ts.forceCall(call, false);
                Assert.Equal(0, ts.ErrorCode);
            }
        }

        /// <summary>Plays the hinted card for every seat until the deal ends; returns each trick's cards.</summary>
        static List<wCard[]> PlayOut(EngineWrapper ts, List<int> winners) {
            List<wCard[]> tricks = new List<wCard[]>();
            while (ts.InternalState == (int)EngineWrapper.EngineState.EngineStatePlay) {
                int trick = ts.NumberOfTricks;
                wCard card = ts.getPlayHint(ts.CurrentPlayer, false, false);
                Assert.True(ts.forcePlay(card.Suit, card.Rank, true));
                // A trick is done when the count grows or, after the last card, when play ends.
                // Its cards are read under the index taken before the play, and CurrentPlayer is
                // recorded as its winner, which the trump test checks.
                if (ts.NumberOfTricks > trick || ts.InternalState != (int)EngineWrapper.EngineState.EngineStatePlay) {
                    tricks.Add(Enumerable.Range(0, 4).Select(p => ts.getCardToTrick(trick, p)).ToArray());
                    winners.Add(ts.CurrentPlayer);
                }
            }
            return tricks;
        }

        [Fact]
        public void ComputerReplayPlaysADealToTheEnd() {
            // As BridgeMatchFile replays a board: every seat is the computer's.
            EngineWrapper ts = Table(7, false, false, false, false);
            // Four calls, an empty over/under and a zero score show that deal 7 was passed out by
            // the computer.
            while (ts.InternalState != (int)EngineWrapper.EngineState.EngineStateEndOfDeal) {
                Assert.True(ts.stepForward());
            }
            Assert.Equal(4, ts.NumberOfCalls);
            Assert.Equal("", ts.TricksOverUnder);
            Assert.Contains("\"ys\":\"0\"", ts.getMatchScore());
        }

        [Fact]
        public void HumanDeclaresAndPlaysThirteenTricks() {
            EngineWrapper ts = Table(1, false, false, true, false);
            // Board 1: north deals and the computer passes up to the human in the south.
            while (!ts.IsHumanTurn) { ts.stepForward(); }
            Assert.Equal(2, ts.CurrentPlayer);
            // South opens 1NT; stepping on makes the three passes and west's lead, and stops at
            // the first card the human must play.
            ts.forceCall(Bid(1, 4), false);
            while (!ts.IsHumanTurn) { ts.stepForward(); }
            Assert.Equal((int)EngineWrapper.EngineState.EngineStatePlay, ts.InternalState);
            Assert.Equal(2, ts.DeclarerPlayer);
            Assert.Equal(0, ts.DummyPlayer);
            Assert.Equal(Bid(1, 4), ts.CurrentContract);
            while (ts.InternalState != (int)EngineWrapper.EngineState.EngineStateEndOfDeal) {
                if (ts.IsHumanTurn) {
                    wCard hint = ts.getPlayHint(ts.CurrentPlayer, true, true);
                    Assert.True(ts.forcePlay(hint.Suit, hint.Rank, false));
                } else {
                    Assert.True(ts.stepForward());
                }
            }
            Assert.Equal(13, ts.NumberOfTricks);
            // made is the tricks taken: 7 for 1NT plus the over/under count, which is "=" when the
            // contract is made exactly.
            int over = ts.TricksOverUnder == "=" ? 0 : int.Parse(ts.TricksOverUnder);
            int made = 7 + over;
            // 1NT on board 1, nobody vulnerable.
            int expected = made >= 7 ? 40 + 30 * (made - 7) + 50 : -50 * (7 - made);
            Assert.Contains("\"ys\":\"" + expected + "\"", ts.getMatchScore());
        }

        [Fact]
        public void HumanPlaysDeclarersAndDummysCardsWhenPartnerDeclares() {
            // The human sits south; north declares 1NT.
            EngineWrapper ts = Table(1, false, false, true, false);
            // North, the dealer, opens 1NT, so north declares and the human's south hand is dummy.
            Auction(ts, Bid(1, 4), Pass, Pass, Pass);
            while (ts.InternalState == (int)EngineWrapper.EngineState.EngineStatePlay) {
                Assert.Equal(ts.CurrentPlayer % 2 == 0, ts.IsHumanTurn);
                wCard hint = ts.getPlayHint(ts.CurrentPlayer, true, false);
                // A null hint is taken to mean a seat the human does not play, which stepForward
                // then plays instead.
                Assert.True(hint != null ? ts.forcePlay(hint.Suit, hint.Rank, false) : ts.stepForward());
            }
            Assert.Equal(13, ts.NumberOfTricks);
        }

        [Fact]
        public void DealOptionsChooseTheDealerTheBestHandsSeatAndTheDealType() {
            // As the program asks: the best hand to west, south deals, a slam deal from number 17 on.
            EngineWrapper ts = Table(1, false, false, true, false);
            // The search starts at deal 17 and returns the later number it settles on.
            int found = ts.loadDeal(17, null, 4, 2, 3, false);
            Assert.True(found > 17);
            Assert.Equal(2, ts.Dealer);
            int[] points = Enumerable.Range(0, 4).Select(seat => Points(ts, seat)).ToArray();
            // West, seat 3, has the top count, and one side holds at least 33 between its two
            // hands.
            Assert.Equal(points.Max(), points[3]);
            Assert.True(Math.Max(points[0] + points[2], points[1] + points[3]) >= 33);
            // Dealing the number found again (undo, replay) gives the same deal.
            Assert.Equal(found, ts.loadDeal(found, null, 4, 2, 3, false));
            Assert.Equal(points, Enumerable.Range(0, 4).Select(seat => Points(ts, seat)).ToArray());
        }

        [Fact]
        public void IllegalCallsAndCardsAreRefused() {
            // All four seats are human, so every call and card is forced.
            EngineWrapper ts = Table(1, true, true, true, true);
            Auction(ts, Bid(1, 2));
            // 1 of strain 1 (17) ranks below the standing bid of 1 of strain 2 (18), and the
            // redouble after it has no double to answer; both are refused.
            ts.forceCall(Bid(1, 1), false);
            Assert.NotEqual(0, ts.ErrorCode);
            ts.forceCall(Rdbl, false);
            Assert.NotEqual(0, ts.ErrorCode);
            Auction(ts, Pass);
            // Partner may not double his own side's bid.
            ts.forceCall(Dbl, false);
            Assert.NotEqual(0, ts.ErrorCode);
            Assert.Equal(2, ts.NumberOfCalls);
            // South passes, west doubles, north redoubles, and three passes end the auction with
            // north declaring.
            Auction(ts, Pass, Dbl, Rdbl, Pass, Pass, Pass);
            Assert.Equal(Rdbl, ts.Doubling);
            // East leads; south must follow the suit led when he can.
            wCard lead = ts.getPlayHint(1, false, false);
            Assert.True(ts.forcePlay(lead.Suit, lead.Rank, false));
            wCard follow = ts.getPlayHint(2, false, false);
            Assert.Equal(lead.Suit, follow.Suit);
            // South holds the led suit, as the hint shows, so a card of another suit is refused
            // and the trick keeps east's card alone.
            wCard offSuit = ts.GetHand(2).First(c => c.Suit != lead.Suit);
            Assert.False(ts.forcePlay(offSuit.Suit, offSuit.Rank, false));
            Assert.Equal(1, ts.NumberOfPlaysToTrick);
        }

        [Fact]
        public void AuctionEndsAndTheFirstToNameTheStrainDeclares() {
            EngineWrapper ts = Table(1, true, true, true, true);
            Auction(ts, Bid(1, 2), Pass, Bid(2, 2), Pass, Bid(4, 2), Pass, Pass);
            Assert.Equal((int)EngineWrapper.EngineState.EngineStateAuction, ts.InternalState);
            // West's pass is the third in a row. North named the strain before south, so north
            // declares, south is dummy and east, on declarer's left, leads.
            Auction(ts, Pass);
            Assert.Equal((int)EngineWrapper.EngineState.EngineStatePlay, ts.InternalState);
            Assert.Equal(0, ts.DeclarerPlayer);
            Assert.Equal(2, ts.DummyPlayer);
            Assert.Equal(1, ts.CurrentPlayer);
            Assert.Equal(NoCall, ts.Doubling);

            EngineWrapper passedOut = Table(2, true, true, true, true);
            Auction(passedOut, Pass, Pass, Pass, Pass);
            Assert.Equal((int)EngineWrapper.EngineState.EngineStateEndOfDeal, passedOut.InternalState);
        }

        [Fact]
        public void TrumpsWinTricksAndTheWinnerLeads() {
            bool ruffed = false;
            // Deals are tried until one has a trick won by a ruff, so the trump rule decides at
            // least one checked trick; each deal played is checked in full.
            for (int deal = 1; deal < 40 && !ruffed; deal++) {
                EngineWrapper ts = Table(deal, true, true, true, true);
                Auction(ts, Bid(1, 3), Pass, Pass, Pass);
                int leader = 1;
                List<int> winners = new List<int>();
                List<wCard[]> tricks = PlayOut(ts, winners);
                Assert.Equal(13, tricks.Count);
                for (int t = 0; t < 13; t++) {
                    wCard[] trick = tricks[t];
                    int best = 0;
                    for (int i = 1; i < 4; i++) {
                        wCard c = trick[i], b = trick[best];
                        // A card beats the best so far if it is higher in the same suit, or if it
                        // is a trump over a card of another suit; with Bid(1, 3), suit 3 is
                        // trumps.
                        if (c.Suit == b.Suit ? c.Rank > b.Rank : c.Suit == 3) { best = i; }
                    }
                    ruffed |= trick[best].Suit == 3 && trick[0].Suit != 3;
                    // The card at index i is played by seat (leader + i) % 4: east (1) leading
                    // with the fourth card best gives (1 + 3) % 4 = 0, north, who leads next.
                    Assert.Equal((leader + best) % 4, winners[t]);
                    leader = winners[t];
                }
            }
            Assert.True(ruffed);
        }

        [Fact]
        public void DoubledUndertricksScoreByTheTable() {
            // Board 1, nobody vulnerable: 7NT doubled by north.
            EngineWrapper ts = Table(1, true, true, true, true);
            Auction(ts, Bid(7, 4), Dbl, Pass, Pass, Pass);
            PlayOut(ts, new List<int>());
            // The test relies on 7NT failing on this board, so TricksOverUnder is a negative
            // count.
            int down = -int.Parse(ts.TricksOverUnder);
            int[] penalty = { 0, 100, 300, 500, 800 };
            // Doubled and not vulnerable: 100 for one down, then 200 each for the second and
            // third, then 300 each, so 6 down costs 800 + 300 * 2 = 1400.
            int expected = down < penalty.Length ? penalty[down] : 800 + 300 * (down - 4);
            Assert.Contains("\"ys\":\"" + (-expected) + "\"", ts.getMatchScore());
            Assert.Contains("\"t1o\":\"" + (-expected) + "\"", ts.getMatchScore());
        }
    
        [Fact]
        public void MadeGrandSlamScoresTrickGameAndSlamBonus() {
            // North holds every spade: 7 spades by north takes all thirteen tricks.
            string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".pbn");
            // Each hand holds a whole suit, north the spades, so north trumps or wins every trick.
            File.WriteAllText(path, "[Board \"1\"]\n[Dealer \"N\"]\n[Vulnerable \"None\"]\n" +
                "[Deal \"N:AKQJT98765432... .AKQJT98765432.. ..AKQJT98765432. ...AKQJT98765432\"]\n");
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Duplicate, true, true, true, true);
            Assert.True(ts.loadLoadDealFromPPL(path, 0, false));
            Auction(ts, Bid(7, 3), Pass, Pass, Pass);
            PlayOut(ts, new List<int>());
            Assert.Equal("=", ts.TricksOverUnder);
            // 7 x 30 = 210 for tricks, no overtricks, and 1300 in bonuses (1000 for the grand slam
            // and 300 for a game not vulnerable) make 1510.
            Assert.Equal("{\"t1t\":\"210\",\"t1o\":\"0\",\"t1b\":\"1300\",\"ys\":\"1510\"}", ts.getMatchScore());
        }

        static Dictionary<string, string> Score(string json) {
            return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(json);
        }

        [Fact]
        public void RubberGameGoesBelowTheLineAndMakesTheSideVulnerable() {
            // North holds every spade: 4 spades by north takes all thirteen tricks.
            string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".pbn");
            File.WriteAllText(path, "[Board \"1\"]\n[Dealer \"N\"]\n[Vulnerable \"None\"]\n" +
                "[Deal \"N:AKQJT98765432... .AKQJT98765432.. ..AKQJT98765432. ...AKQJT98765432\"]\n");
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Rubber, true, true, true, true);
            Assert.True(ts.loadLoadDealFromPPL(path, 0, false));
            Auction(ts, Bid(4, 3), Pass, Pass, Pass);
            PlayOut(ts, new List<int>());
            // Above the line: all five trump honours in north's hand, then the overtricks.
            Dictionary<string, string> score = Score(ts.RubberScore);
            // North-south score honours 150 and three overtricks at 30 above the line, and the
            // game of 4 x 30 = 120 below it, 360 in all; east-west score nothing.
            Assert.Equal(new[] { "150\n90", "120", "", "360", "", "0", "0" }, new[] { score["nsa"], score["nsg1"], score["nsg2"], score["nstotal"], score["ewa"], score["ewg1"], score["ewtotal"] });
            ts.loadDeal(2, null, 0, 4, 0, false);
            // After their game, north-south are vulnerable on the next board, shown as 1.
            Assert.Equal(1, ts.Vulnerability);
            // Dealing the board again (undo, replay) takes its result back.
            Assert.True(ts.loadLoadDealFromPPL(path, 0, false));
            Assert.Equal(new[] { "", "0" }, new[] { Score(ts.RubberScore)["nsa"], Score(ts.RubberScore)["nstotal"] });
        }

        [Fact]
        public void FourTrumpHonoursInOneHandScoreAboveTheLine() {
            // Deal 42: south holds A Q J 10 of spades and plays 4 spades.
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Rubber, true, true, true, true);
            ts.loadDeal(42, null, 0, 4, 0, false);
            Auction(ts, Pass, Bid(4, 3), Pass, Pass, Pass);
            PlayOut(ts, new List<int>());
            // The honours line comes first: 100 for four of the five.
            Assert.Equal("100", Score(ts.RubberScore)["nsa"].Split('\n')[0]);
        }

        [Fact]
        public void ChicagoIsFourDealsWithItsOwnVulnerabilityAndGameBonus() {
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Chicago, true, true, true, true);
            int[] vulnerability = new int[5];
            for (int deal = 1; deal <= 5; deal++) {
                ts.loadDeal(deal, null, 0, 4, 0, false);
                vulnerability[deal - 1] = ts.Vulnerability;
                Auction(ts, Pass, Pass, Pass, Pass);
            }
            // Dealers north, east, south, west: none, dealer's side twice, both; then a new Chicago.
            Assert.Equal(new[] { 0, 2, 1, 3, 0 }, vulnerability);
            string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".pbn");
            File.WriteAllText(path, "[Board \"1\"]\n[Dealer \"N\"]\n[Vulnerable \"None\"]\n" +
                "[Deal \"N:AKQJT98765432... .AKQJT98765432.. ..AKQJT98765432. ...AKQJT98765432\"]\n");
            // This is the one-suit-per-hand board again. Honours 150 and overtricks 90 score as in
            // rubber, but the game bonus joins them above the line.
            Assert.True(ts.loadLoadDealFromPPL(path, 0, false));
            Auction(ts, Bid(4, 3), Pass, Pass, Pass);
            PlayOut(ts, new List<int>());
            // The first game scores its 300 at once.
            Assert.Equal("150\n90\n300", Score(ts.RubberScore)["nsa"]);
        }

        [Fact]
        public void DuplicateReplayScoresTheSecondTableAgainstTheFirst() {
            // The true argument has the computer replay the board at a second table once the
            // human's table is done.
            EngineWrapper ts = new EngineWrapper(true);
            ts.initEngine(Duplicate, false, false, true, false);
            ts.loadDeal(1, null, 0, 4, 0, false);
            // The human in the south opens 1NT; at the second table the computer passes the board out.
            while (!ts.IsHumanTurn) { ts.stepForward(); }
            ts.forceCall(Bid(1, 4), false);
            // The human plays south and north from hints; stepForward plays the other seats until
            // the replay begins.
            while (!ts.InDuplicateReplay) {
                wCard hint = ts.getPlayHint(ts.CurrentPlayer, true, false);
                Assert.True(hint != null ? ts.forcePlay(hint.Suit, hint.Rank, false) : ts.stepForward());
            }
            while (ts.InternalState != (int)EngineWrapper.EngineState.EngineStateEndOfDeal) { Assert.True(ts.stepForward()); }
            Dictionary<string, string> score = Score(ts.DuplicateScore);
            int ys = int.Parse(score["ys"]);
            Assert.Equal(new[] { "1NT S", "Pass", "0", "0", "1" }, new[] { score["t1c"], score["t2c"], score["t2t"], score["bs"], score["nb"] });
            // yd repeats ys only when ys is positive, and yt repeats yi, with "0" when yi is
            // blank.
            Assert.Equal(ys > 0 ? ys.ToString() : "", score["yd"]);
            Assert.Equal(score["yi"] == "" ? "0" : score["yi"], score["yt"]);
            // Save Deal keeps the human's auction, not the replay's.
            DealRecordWrapper dr = new DealRecordWrapper();
            // copyDeal fills the record, which is appended to a .ppl file and loaded in a fresh
            // engine to see which auction it kept.
            ts.copyDeal(dr);
            string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".ppl");
            dr.appendToFile(path);
            EngineWrapper saved = new EngineWrapper(false);
            Assert.True(saved.loadLoadDealFromPPL(path, 0));
            Assert.Contains(Bid(1, 4), saved.PPLCalls);
            // Dealing the board again takes its result back.
            ts.loadDeal(1, null, 0, 4, 0, false);
            score = Score(ts.DuplicateScore);
            Assert.Equal(new[] { "0", "0", "0" }, new[] { score["nb"], score["yt"], score["bt"] });
        }
    }
}
