/*
 * Checks the engine's hand evaluation, its par contract and its deal generator. LibraryDeal loads
 * one fixed deal from a PBN file into an all-human duplicate table, and both the evaluation and
 * ParContract are read from that engine. The generator is given a start number, a count per type
 * and hand or convention conditions before generateDeals runs. The deals it finds are then dealt
 * by number to confirm that the condition held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BridgeBaronEngine;
using Xunit;

namespace BridgeBaron.Tests {
    public class EvaluationTests {
        const int Duplicate = 1, North = 0, HighCardPoints = 5;

        /// <summary>A library deal, North dealer, none vulnerable: North 17 points, South 20, East-West 3.</summary>
        static EngineWrapper LibraryDeal() {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pbn");
            // North's A K of spades, K Q of hearts, A of diamonds and J of clubs make 7 + 5 + 4 +
            // 1 = 17.
            File.WriteAllText(path, "[Board \"1\"]\n[Dealer \"N\"]\n[Vulnerable \"None\"]\n" +
                "[Deal \"N:AK652.KQ3.A2.J75 T98.T9876.JT9.QT QJ4.AJ4.KQ43.AK2 73.52.8765.98643\"]\n");
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Duplicate, true, true, true, true);
            Assert.True(ts.loadLoadDealFromPPL(path, 0, false));
            return ts;
        }

        [Fact]
        public void DealersHandIsCountedBySuit() {
            HandEvaluationData hand = LibraryDeal().CurrentPlayerHandEvaluation;
            // Suit order is clubs, diamonds, hearts, spades, so North's 17 splits as 1, 4, 5, 7.
            Assert.Equal(new[] { 1, 4, 5, 7 }, hand.SuitHighCardPoints);
            Assert.Equal(new[] { 0, 1, 0, 0 }, hand.SuitDistributionPoints);
            Assert.Equal(new[] { 0, 0, 0, 1 }, hand.SuitBiddingPoints);
            // Quick tricks are kept doubled: spade A K counts 4, and heart K Q and diamond A count
            // 2 each, 8 in all. The total 19 is 17 high-card points plus 1 distribution point plus
            // 1 bidding point.
            Assert.Equal(new[] { 0, 2, 2, 4 }, hand.SuitQuickTricksX2);
            Assert.Equal(new[] { 0, 2, 4, 8 }, hand.SuitPlayingTricksX2);
            Assert.Equal(new[] { 17, 1, 1, 8, 14, 19 }, new[] { hand.HighCardPoints, hand.DistributionPoints, hand.BiddingPoints, hand.QuickTricksX2, hand.PlayingTricksX2, hand.TotalPoints });
        }

        [Fact]
        public void ParOfADealWhereNorthSouthHoldAlmostAllPointsIsTheirGrandSlam() {
            ParContract par = new ParContract(LibraryDeal());
            Assert.Equal(133, par.parContract);
            Assert.True(par.Calculate());
            // 7NT, 7 * 16 + 4, undoubled by south for all 13 tricks: 40 + 6 * 30 = 220 in tricks,
            // plus 1000 for the grand slam and 300 for game, makes 1520.
            Assert.Equal(new[] { 7 * 16 + 4, 0, 2, 1520, 13 }, new[] { par.parContract, par.parContractDoubling, par.parContractDeclarer, par.parContractScore, par.parContractTricks });
            Assert.Equal(par.parContract, par.NorthSouthBestScoringContract);
            Assert.Equal(par.parContract, par.NorthSouthHighestMakingContract);
            Assert.Equal(0, par.EastWestBestScoringContract);
            // Index 1 is east, who takes no trick in any of the five strains.
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, par.TricksAvailable[1]);
            par.CancelCalculation();
            Assert.Equal(-1, par.parContract);
        }

        static DealGeneratorWrapper Generate(int first, int wanted, int minimumNorthPoints) {
            DealGeneratorWrapper generator = new DealGeneratorWrapper { startDealNumber = first, numberOfDealsPerType = wanted };
            // North's high card points must lie between minimumNorthPoints and 40.
            generator.setHandCondition(North, HighCardPoints, minimumNorthPoints, 40);
            generator.generateDeals();
            Assert.True(generator.SearchComplete);
            return generator;
        }

        [Fact]
        public void FoundDealsDealNorthTwentyPointsAtTheTable() {
            DealGeneratorWrapper generator = Generate(1000, 3, 20);
            List<DGResult> deals = generator.foundDeals;
            Assert.Equal(3, generator.numberOfDealsFound);
            Assert.Equal(3, deals.Count);
            // Numbers are searched one by one from 1000, so a third find at 1040 means 41
            // searched.
            Assert.Equal(deals[2].DealNumber - 999, generator.numberOfDealsSearched);
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Duplicate, true, true, true, true);
            foreach (DGResult deal in deals) {
                ts.loadDeal(deal.DealNumber, null, 0, 4, 0, false);
                // The evaluation is the current player's, so the deal is stepped until North is to
                // act.
                while (ts.CurrentPlayer != North) { Assert.True(ts.stepForward(true)); }
                Assert.True(ts.CurrentPlayerHandEvaluation.HighCardPoints >= 20);
            }
        }

        [Fact]
        public void PracticeDealsNameTheConventionTheyWereFoundFor() {
            // As convention practice asks: two deals for each of two selected conventions.
            DealGeneratorWrapper generator = new DealGeneratorWrapper();
            generator.addConvention(3);
            generator.addConvention(7);
            generator.startDealNumber = 1;
            generator.numberOfDealsPerType = 2;
            generator.generateDeals();
            // Found deals come two per convention, in the order the conventions were added.
            Assert.Equal(new[] { 3, 3, 7, 7 }, generator.foundDeals.ConvertAll(deal => deal.ConventionId));
        }

        [Fact]
        public void ImpossibleConditionEndsTheSearchWithNoneFound() {
            DealGeneratorWrapper generator = Generate(1, 5, 38);
            Assert.Equal(0, generator.numberOfDealsFound);
            // With no match, the search stops after 1,000,000 deal numbers.
            Assert.Equal(1000000, generator.numberOfDealsSearched);
        }
    }
}
