/*
 * Checks that convention cards and signalling agreements survive a save and reload. Each test
 * opens a shipped file or a temp file it writes itself, then changes values by slot name, by
 * Macintosh convention number or through a setter found by reflection. It saves to a temp file and
 * reads that file back into a new object. The temp file is deleted right after the reloading
 * constructor, so the assertions on the loaded object run on what was already read.
 */
using System.IO;
using System.Runtime.CompilerServices;
using BridgeBaronEngine;
using Xunit;

namespace BridgeBaron.Tests {
    public class ConventionTests {
        /// <summary>A card or signals file shipped in the program's data folder.</summary>
        static string Shipped(string name, [CallerFilePath] string source = null) {
            // CallerFilePath fills source with this file's path at compile time, so the data
            // folder is found two levels above the test folder only where that source tree exists.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "002_BridgeBaron", "Data", "ConventionCards", name);
        }

        [Fact]
        public void CardSlotChangedByNameIsKeptAfterSaveAndLoad() {
            string file = Path.GetTempFileName();
            BiddingConventionCard card = new BiddingConventionCard(Shipped("Standard American.bbp"));
            Assert.Equal("SAYC", card.strValueForSlot("BIDDING_SYSTEM"));
            Assert.False(card.boolValueForSlot("SPLINTER_BIDS"));
            // loadValue takes the value first and the slot second, the reverse order of the
            // getters.
            card.loadValue("ONE_NT_12_14", "ONE_NT_RANGE");
            card.loadValue("IS_ON", "SPLINTER_BIDS");
            card.saveToFile(file);

            BiddingConventionCard loaded = new BiddingConventionCard(file);
            File.Delete(file);
            Assert.Equal("ONE_NT_12_14", loaded.strValueForSlot("ONE_NT_RANGE"));
            // Checks the stored index as well as the text: if ONE_NT_10_12 has index k, the slot
            // must read k+2.
            Assert.Equal(2, loaded.intValueForSlot("ONE_NT_RANGE") - loaded.IndexOfValue("ONE_NT_10_12"));
            Assert.True(loaded.boolValueForSlot("SPLINTER_BIDS"));
            // The lock on BIDDING_SYSTEM comes from the shipped card and must outlast the save,
            // while a slot changed by loadValue stays unlocked.
            Assert.True(loaded.isSlotLocked("BIDDING_SYSTEM"));
            Assert.False(loaded.isSlotLocked("ONE_NT_RANGE"));
        }

        [Fact]
        public void LockedOrInapplicableSlotRefusesOtherValues() {
            string file = Path.GetTempFileName();
            // Each line is slot=value; the test expects a leading star to lock a slot and
            // NOT_APPLICABLE to make a slot inapplicable.
            File.WriteAllLines(file, new[] { "*BIDDING_SYSTEM=SAYC", "*STAYMAN=IS_ON", "TWO_NT_RANGE=NOT_APPLICABLE" });
            BiddingConventionCard card = new BiddingConventionCard(file);
            File.Delete(file);

            Assert.True(card.isValueSelectable("SAYC", "BIDDING_SYSTEM"));
            Assert.False(card.isValueSelectable("PRECISION", "BIDDING_SYSTEM"));
            // A refused value throws nothing and is dropped, so SAYC remains.
            card.loadValue("PRECISION", "BIDDING_SYSTEM");
            Assert.Equal("SAYC", card.strValueForSlot("BIDDING_SYSTEM"));

            Assert.False(card.isSlotApplicable("TWO_NT_RANGE"));
            Assert.False(card.isValueSelectable("TWO_NT_19_20", "TWO_NT_RANGE"));

            // Macintosh convention 0 is the Stayman slot: required, so it cannot be turned off.
            Assert.True(card.IsConventionRequiredOnMacintosh(0));
            // Turning off a required convention returns false and leaves it on.
            Assert.False(card.TurnOffMacintoshConvention(0));
            Assert.True(card.IsConventionTurnedOnOnMacintosh(0));
        }

        [Fact]
        public void SignalsSavedAndLoadedKeepLeadsValuesAndChosenRows() {
            string file = Path.GetTempFileName();
            SignalingAgreements signals = new SignalingAgreements(Shipped("Standard.bbs"));
            Assert.True(signals.FourthBestLeadsAreOnVsNt);
            signals.MudLeadsAreOnVsNt = true;
            signals.GeneralCase_PrimaryDiscard = 5;
            signals.SpecialFromAK = -1;
            // As the program's signal rows do: found by name, called with (value, row).
            typeof(SignalingAgreements).GetMethod("setChosenUnbidOpeningLeadsAgainstSuit").Invoke(signals, new object[] { 4096 | 2048, 9 });
            typeof(SignalingAgreements).GetMethod("setChosenThirdHandAgreements").Invoke(signals, new object[] { true, 19 });
            signals.saveToFile(file);

            SignalingAgreements loaded = new SignalingAgreements(file);
            File.Delete(file);
            Assert.True(loaded.MudLeadsAreOnVsNt);
            // With mud leads turned on against notrump, fourth-best leads against notrump are
            // expected to read off after the reload, while those against suits stay on.
            Assert.False(loaded.FourthBestLeadsAreOnVsNt);
            Assert.True(loaded.FourthBestLeadsVsSuitAreOn);
            Assert.Equal(5, loaded.GeneralCase_PrimaryDiscard);
            Assert.Equal(-1, loaded.SpecialFromAK);
            // 4096|2048 is 6144, returned boxed through reflection for row 9; row 8 was never set
            // and reads 0.
            Assert.Equal(6144, typeof(SignalingAgreements).GetMethod("getChosenUnbidOpeningLeadsAgainstSuit").Invoke(loaded, new object[] { 9 }));
            Assert.Equal(0, loaded.getChosenUnbidOpeningLeadsAgainstSuit(8));
            Assert.True(loaded.getChosenThirdHandAgreements(19));
            Assert.True(loaded.getChosenSuitPreferenceAgreements(0));

            // Both flags are set one after the other, and both must read true, so setting one must
            // not clear the other.
            loaded.ZeroOrTwoHigherLeadsVsSuitAreOn = true;
            loaded.ZeroOrTwoHigherLeadsAreOnVsNT = true;
            Assert.True(loaded.ZeroOrTwoHigherLeadsVsSuitAreOn);
            Assert.True(loaded.ZeroOrTwoHigherLeadsAreOnVsNT);
        }

        [Fact]
        public void OnlyConventionsTheCardNamesAreShownOnMacintosh() {
            BiddingConventionCard card = new BiddingConventionCard(Shipped("Standard American.bbp"));
            // Macintosh convention 9 is the Splinter bids slot, named off; 10 is named by no line.
            Assert.True(card.IsSelectableOnMacintosh(9));
            Assert.False(card.IsSelectableOnMacintosh(10));
            card.TurnOnMacintoshConvention(9);
            Assert.True(card.IsConventionTurnedOnOnMacintosh(9));
        }
    }
}
