/*
 * Exercises deal files end to end through the engine wrappers. Each test builds a table, writes or
 * hand-writes a .ppl or .pbn file in the temp folder, reads its list of titles back with
 * PPLWrapper, then loads one deal into a fresh empty table and checks dealer, calls, notes,
 * comments and replayed play. Table, Record and Bid are shared helpers, and an empty table from
 * Table(0) is the usual load target. Each test deletes its temp file only after its last
 * assertion, so a failing assertion leaves the file behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridgeBaronEngine;
using Xunit;

namespace BridgeBaron.Tests {
    public class DealFileTests {
        /// <summary>
        /// Duplicate is the first argument given to initEngine; Ace and Two are the rank values
        /// passed to forcePlay and IsCardEquivalentToSavedCard.
        /// </summary>
        const int Pass = 0, Duplicate = 1, Ace = 4096, Two = 1;
        const int Play = (int)EngineWrapper.EngineState.EngineStatePlay;

        /// <summary>
        /// Packs a call as level times 16 plus strain, so Bid(1, 4) is 20 and Bid(3, 4) is 52; the
        /// PBN test expects 1S to read back as Bid(1, 3), which is 19.
        /// </summary>
        static int Bid(int level, int strain) { return level * 16 + strain; }

        static string TempFile(string extension) {
            // The N format gives 32 hex digits with no hyphens, so each call yields a fresh name
            // and no two tests share a file.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        static EngineWrapper Table(int deal) {
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Duplicate, true, true, true, true);
            // A deal of 0 skips loadDeal and leaves an empty table, which the tests use as the
            // target for loading a file.
            if (deal > 0) { ts.loadDeal(deal, null, 0, 4, 0, false); }
            return ts;
        }

        /// <summary>As SaveDealWindow does: a new record copied from the table, named and described in the window.</summary>
        static DealRecordWrapper Record(EngineWrapper ts, string title) {
            DealRecordWrapper record = new DealRecordWrapper();
            ts.copyDeal(record);
            record.Title = title;
            record.Description = title + " deal";
            return record;
        }

        [Fact]
        public void SavedDealsAreListedAndTheSecondLoadsWithItsAuctionPlayAndFootnotes() {
            string path = TempFile(".ppl");
            // The first record comes from deal 3 with no auction, and the path does not exist yet,
            // so this first append must create the file.
            Record(Table(3), "First").appendToFile(path);
            EngineWrapper ts = Table(5);
            int[] calls = { Bid(1, 4), Pass, Bid(3, 4), Pass, Pass, Pass };
            foreach (int call in calls) { ts.forceCall(call, false); }
            List<int[]> played = new List<int[]>();
            // Plays out the whole deal from the engine's own hints and keeps each suit and rank,
            // so the same line can be replayed after loading.
            while (ts.InternalState == Play) {
                wCard card = ts.getPlayHint(ts.CurrentPlayer, false, false);
                played.Add(new[] { card.Suit, card.Rank });
                Assert.True(ts.forcePlay(card.Suit, card.Rank, true));
            }
            DealRecordWrapper record = Record(ts, "Second");
            record.Comment = "Lead low";
            // After RemoveFootNote(1), the assertions below still expect 15-17 on index 1, a
            // second slot with index 0, and To play on index 3 in the third slot.
            record.AddFootNote("15-17", 1, 0);
            record.RemoveFootNote(1);
            record.AddFootNote("To play", 3, 2);
            // Read back after loading as CriticalTrick.
            record.LastCriticlTrick = 2;
            record.appendToFile(path);

            // In these tests the second argument is true for .ppl files and false for .pbn files.
            PPLWrapper file = new PPLWrapper(path, true);
            Assert.Equal(2, file.numberOfDeals);
            Assert.Equal(new[] { "First", "Second" }, new[] { file.titleFor(0), file.titleFor(1) });
            Assert.Equal("Second deal", file.descriptionFor(1));

            EngineWrapper loaded = Table(0);
            // Index 1 selects the second record appended above.
            Assert.True(loaded.loadLoadDealFromPPL(path, 1, true));
            Assert.Equal(0, loaded.Dealer);
            Assert.Equal(calls, loaded.PPLCalls);
            Assert.Equal("Lead low", loaded.DealComments);
            Assert.Equal("Second deal", loaded.DealDescription);
            Assert.Equal(2, loaded.CriticalTrick);
            DealRecordWrapper notes = loaded.dealRecord;
            Assert.Equal(new object[] { 1, "15-17", 0, 3, "To play" }, new object[] { notes.Index_BidOne, notes.FootNote_BidOne, notes.Index_BidTwo, notes.Index_BidThree, notes.FootNote_BidThree });
            // The whole recorded play is legal again from the loaded hands, card by card.
            foreach (int call in loaded.PPLCalls) { loaded.forceCall(call, false); }
            foreach (int[] card in played) {
                Assert.True(loaded.IsCardEquivalentToSavedCard(card[0], card[1]));
                Assert.True(loaded.forcePlay(card[0], card[1], false));
            }
            Assert.Equal((int)EngineWrapper.EngineState.EngineStateEndOfDeal, loaded.InternalState);
            File.Delete(path);
        }

        [Fact]
        public void DeletedDealLeavesTheOthersInTheFile() {
            string path = TempFile(".ppl");
            Record(Table(3), "First").appendToFile(path);
            Record(Table(4), "Second").appendToFile(path);
            // Deletes the first deal on disk; the list is then read again through a new PPLWrapper
            // rather than the one that deleted.
            new PPLWrapper(path, true).deleteDeal(path, 0);
            PPLWrapper file = new PPLWrapper(path, true);
            Assert.Equal(1, file.numberOfDeals);
            Assert.Equal("Second", file.titleFor(0));
            EngineWrapper loaded = Table(0);
            Assert.True(loaded.loadLoadDealFromPPL(path, 0, true));
            // Dealer 3 must come from deal 4, which shows that the surviving deal is the second
            // one saved.
            Assert.Equal(3, loaded.Dealer);
            File.Delete(path);
        }

        [Fact]
        public void HandMadePbnLoadsWithNotesAndPlayInSeatColumns() {
            string path = TempFile(".pbn");
            // Each seat holds all thirteen cards of one suit, so after 1S any spade wins a trick.
            // The =1= ties the first call to Note 1, AP supplies the closing passes, and the play
            // rows start with East because Play is E.
            File.WriteAllText(path, "% PBN 2.1\n[Event \"Hand made\"]\n[Board \"7\"]\n[Dealer \"N\"]\n[Vulnerable \"Both\"]\n" +
                "[Deal \"N:AKQJT98765432... .AKQJT98765432.. ..AKQJT98765432. ...AKQJT98765432\"]\n" +
                "[Auction \"N\"]\n1S =1= AP\n[Note \"1:Five spades\"]\n[Play \"E\"]\nHA D2 C2 S2\nH2 D3 C3 SA\n*\n{Cold.}\n");
            PPLWrapper file = new PPLWrapper(path, false);
            Assert.Equal("Hand made", file.titleFor(0));
            EngineWrapper loaded = Table(0);
            Assert.True(loaded.loadLoadDealFromPPL(path, 0, false));
            Assert.Equal(new[] { Bid(1, 3), Pass, Pass, Pass }, loaded.PPLCalls);
            Assert.Equal("Cold.", loaded.DealComments);
            Assert.Equal("Five spades", loaded.dealRecord.FootNote_BidOne);
            Assert.Equal(1, loaded.dealRecord.Index_BidOne);
            foreach (int call in loaded.PPLCalls) { loaded.forceCall(call, false); }
            // The first play row in order from East, HA, D2, C2 and S2, as suit and rank pairs.
            int[][] trick = { new[] { 2, Ace }, new[] { 1, Two }, new[] { 0, Two }, new[] { 3, Two } };
            foreach (int[] card in trick) { Assert.True(loaded.forcePlay(card[0], card[1], false)); }
            // North ruffed the first trick, so the second row's last column is the lead.
            Assert.Equal(0, loaded.CurrentPlayer);
            Assert.True(loaded.IsCardEquivalentToSavedCard(3, Ace));
            File.Delete(path);
        }

        [Fact]
        public void MissingOrMalformedFileHasNoDeals() {
            // A path that does not exist yields an empty list rather than an exception.
            Assert.Equal(0, new PPLWrapper(TempFile(".ppl")).numberOfDeals);
            string path = TempFile(".pbn");
            // The unclosed Auction tag and brace make this text unreadable as PBN.
            File.WriteAllText(path, "[Deal \"N:AKQ.32 - - -\"]\n[Auction \"N\"\n1S {unclosed [Board");
            Assert.Equal(0, new PPLWrapper(path, false).numberOfDeals);
            Assert.False(Table(0).loadLoadDealFromPPL(path, 0, false));
            File.Delete(path);
        }

        [Fact]
        public void ALibraryListDisposedTwiceIsReleasedOnce() {
            // As a using block followed by an explicit Dispose would do.
            PPLWrapper file = new PPLWrapper(TempFile(".ppl"));
            file.Dispose();
            // The second Dispose must not throw; the test passes only if both calls return.
            file.Dispose();
        }

        /// <summary>
        /// The compiler fills source with this file's path at build time, so the shipped data is
        /// found relative to the test sources rather than the working directory.
        /// </summary>
        static string Source([System.Runtime.CompilerServices.CallerFilePath] string source = null) { return source; }

        [Fact]
        public void ShippedChallengeFollowsItsRecordedAuctionAndLine() {
            // Climbs two folders up from this file's folder into the shipped FirstTrick challenge
            // data.
            string path = Path.Combine(Path.GetDirectoryName(Source()), "..", "..", "002_BridgeBaron", "Data", "Challenges", "FirstTrick", "Contents", "Resources", "data", "FirstTrick.pbn");
            Assert.Equal(2, new PPLWrapper(path).numberOfDeals);
            EngineWrapper ts = new EngineWrapper(false);
            ts.initEngine(Duplicate, false, false, true, false);
            Assert.True(ts.loadLoadDealFromPPL(path, 0));
            // As GameManager_Challenge bids: the human's call is the engine's hint.
            while (ts.InternalState != Play) {
                // Turns that are not the human's advance through stepForward; the loop ends once
                // the auction is over and play begins.
                if (ts.IsHumanTurn) { ts.forceCall(ts.getExtraCallHint(), false); } else { ts.stepForward(); }
            }
            Assert.Equal(new[] { Bid(1, 4), Pass, Bid(3, 4), Pass, Pass, Pass }, ts.Calls);
            // stepForward must succeed once more before the opening lead is hinted.
            Assert.True(ts.stepForward());
            wCard hint = ts.getPlayHint(0, true, true);
            Assert.Equal(new[] { 0, 1024 }, new[] { hint.Suit, hint.Rank });
            // Suit 0 rank 2 is not equivalent to the card saved for this point of the line.
            Assert.False(ts.IsCardEquivalentToSavedCard(0, 2));
            Assert.Equal(1, ts.CriticalTrick);
        }
    }
}
