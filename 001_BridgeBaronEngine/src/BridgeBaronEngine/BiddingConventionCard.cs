/*
 * Gives managed code a view of a native bidding convention card. Slot and value names are turned
 * into native ids, and each query or change is passed to the native engine along with the wrapped
 * card pointer. A card comes either from a caller's pointer, which is borrowed, or from
 * LoadConventionCard, which this object owns and destroys on Dispose or finalization. Practice
 * deal types and the numbered conventions are passed straight through as ints, with no range
 * checks here.
 */
using System;
using System.Runtime.InteropServices;

namespace BridgeBaronEngine
{
    /// <summary>
    /// Wraps a native convention card pointer. A card given as a pointer is neither allocated nor
    /// freed here, so whoever supplied it keeps ownership; a card loaded from a file is owned.
    /// </summary>
    public class BiddingConventionCard : IDisposable
    {
        unsafe CBiddingConventionCard* customCardSettings;
        /// <summary>
        /// True only when the card came from LoadConventionCard. Dispose and the finalizer destroy
        /// the card only in that case.
        /// </summary>
        bool ownsCard;
        public unsafe BiddingConventionCard(CBiddingConventionCard* conventionCard) : base()
        {
            customCardSettings = conventionCard;
        }

        /// <summary>
        /// Leaves the card pointer null and unowned, so every native call made through this
        /// instance passes a null card.
        /// </summary>
        public BiddingConventionCard() : base()
        {
        }

        /// <summary>
        /// Loads the card saved at path.
        /// </summary>
        public unsafe BiddingConventionCard(string path) : base()
        {
            customCardSettings = NativeEngine.LoadConventionCard(path);
            ownsCard = true;
        }

        public unsafe void saveToFile(string path)
        {
            NativeEngine.SaveConventionCard(customCardSettings, path);
        }

        // Slots and values named as in the card files map to the native ids.
        public bool isSlotLocked(string slot) { return isSlotLocked(NativeEngine.SlotId(slot)); }
        public bool isSlotApplicable(string slot) { return isSlotApplicable(NativeEngine.SlotId(slot)); }
        public bool boolValueForSlot(string slot) { return boolValueForSlot(NativeEngine.SlotId(slot)); }
        public bool isValueSelectable(string value, string slot) { return isValueSelectable(NativeEngine.ValueId(value), NativeEngine.SlotId(slot)); }
        public bool loadValue(string value, string slot) { return loadValue(NativeEngine.ValueId(value), NativeEngine.SlotId(slot)); }
        /// <summary>
        /// Reads the slot's numeric value through intValueForSlot, then turns it back into its name
        /// with ValueName.
        /// </summary>
        public string strValueForSlot(string slot) { return NativeEngine.ValueName(intValueForSlot(slot)); }
        /// <summary>
        /// Only a name-to-id lookup; the card itself is not read.
        /// </summary>
        public int IndexOfValue(string valueName) { return NativeEngine.ValueId(valueName); }

        public unsafe int intValueForSlot(string slot)
        {
            // The native value enum is cast to int, so the result is a value id that ValueName can
            // turn back into a name.
            return (int)NativeEngine.GetSlotValue(customCardSettings, (eBiddingConventionCardSlot)NativeEngine.SlotId(slot));
        }

        public unsafe void TurnDealGeneratorTypeFor(int dealtype)
        {
            NativeEngine.TurnSlotOnOffAndThrough(customCardSettings, dealtype);
        }

        /// <summary>
        /// A fixed count returned to callers; no deal type is checked against it here.
        /// </summary>
        public int numberOfConvetionsToPractice => 114;

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool IsSelectableInConventionPractice(int dealtype)
        {
            // Asks the native engine about a practice deal type. This differs from
            // isSlotApplicable(int), which checks a slot's current value.
            return NativeEngine.isSlotApplicable(customCardSettings, dealtype);
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool IsDealGeneratorTypeOn(int dealtype)
        {
            return NativeEngine.isDealGeneratorOn(customCardSettings, dealtype);
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool boolValueForSlot(int slot)
        {
            // Only the On value counts as true; every other value, NotApplicable included, gives
            // false.
            return NativeEngine.GetSlotValue(customCardSettings, (eBiddingConventionCardSlot)slot) == eBiddingConventionCardValue.On;
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool isSlotApplicable(int slot)
        {
            // Any value but NotApplicable counts, so a slot set to Off is still applicable.
            return NativeEngine.GetSlotValue(customCardSettings, (eBiddingConventionCardSlot)slot) != eBiddingConventionCardValue.NotApplicable;
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool isSlotLocked(int slot)
        {
            return NativeEngine.IsSlotLocked(customCardSettings, (eBiddingConventionCardSlot)slot);
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool isValueSelectable(int svalue, int slot)
        {
            return NativeEngine.IsValueSelectable(customCardSettings, (eBiddingConventionCardSlot)slot, (eBiddingConventionCardValue)svalue);
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool loadValue(int svalue, int slot)
        {
            try
            {
                // A value the card will not accept is skipped without error, and the method still
                // returns true. False comes only from an exception thrown by one of the native
                // calls. The change is stored as non-transient.
                if (NativeEngine.IsValueSelectable(customCardSettings, (eBiddingConventionCardSlot)slot, (eBiddingConventionCardValue)svalue)) NativeEngine.SetSlotValue(customCardSettings, (eBiddingConventionCardSlot)slot, (eBiddingConventionCardValue)svalue, transientChange: false);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool IsSelectableOnMacintosh(int macintoshConventionNum)
        {
            return NativeEngine.isMacintoshConventionVisible(customCardSettings, macintoshConventionNum);
        }

        public unsafe void TurnOnMacintoshConvention(int macintoshConventionNum)
        {
            NativeEngine.TurnMacintoshOnOffAndThrough(customCardSettings, macintoshConventionNum);
        }
        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool TurnOffMacintoshConvention(int macintoshConventionNum)
        {
            return NativeEngine.TurnMacintoshConventionOff(customCardSettings, macintoshConventionNum);
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool IsConventionTurnedOnOnMacintosh(int macintoshConventionNum)
        {
            return NativeEngine.isMacintoshConventionOn(customCardSettings, macintoshConventionNum);
        }

        [return: MarshalAs(UnmanagedType.U1)] public unsafe bool IsConventionRequiredOnMacintosh(int macintoshConventionNum)
        {
            return NativeEngine.isMacintoshConventionRequired(customCardSettings, macintoshConventionNum);
        }

        public int numberOfMacConvetions => 140;

        /// <summary>
        /// Releases only a card loaded from a file; a card given as a pointer is not owned here.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Borrowed cards are never destroyed here. Clearing the flag on the next line makes a
            // second call return at once.
            if (!ownsCard) return;
            ownsCard = false;
            NativeEngine.DestroyConventionCard(customCardSettings);
            // Nulling the pointer means later calls pass null rather than the destroyed card's
            // address.
            customCardSettings = null;
        }

        ~BiddingConventionCard()
        {
            // Runs the same release on the finalizer thread, so an owned card that was never
            // disposed is still destroyed.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
