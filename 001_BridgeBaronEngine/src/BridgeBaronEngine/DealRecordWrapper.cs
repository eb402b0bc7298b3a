/*
 * Owns a 268-byte native deal record constructed in place. The dealer and the trick-play counters
 * are read and written at fixed byte offsets, while the title, description, comment and three
 * footnotes live in the managed deal data reached through the record's data handle. RawScore is a
 * plain managed field kept beside the record. The record is released only through Dispose; there
 * is no finalizer.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class DealRecordWrapper : IDisposable
    {
        /// <summary>
        /// Kept only in this wrapper. It is not part of the native record, so AppendDealToFile
        /// never receives it.
        /// </summary>
        private int _rawScore;

        public unsafe sDealRecord* dr;

        /// <summary>
        /// Offsets 8, 52, 56 and 80 used by these properties must match the native record layout.
        /// </summary>
        public unsafe int dealer
        {
            get
            {
                return *(int*)((byte*)dr + 8);
            }
            set
            {
                *(int*)((byte*)dr + 8) = value;
            }
        }

        public int RawScore
        {
            get
            {
                return _rawScore;
            }
            set
            {
                _rawScore = value;
            }
        }

        public unsafe int NumberOfTricks
        {
            get
            {
                return *(int*)((byte*)dr + 52);
            }
            set
            {
                *(int*)((byte*)dr + 52) = value;
            }
        }

        public unsafe int NumberOfPlaysToTrick
        {
            get
            {
                return *(int*)((byte*)dr + 56);
            }
            set
            {
                *(int*)((byte*)dr + 56) = value;
            }
        }

        public unsafe int LastCriticlTrick
        {
            get
            {
                return *(int*)((byte*)dr + 80);
            }
            set
            {
                *(int*)((byte*)dr + 80) = value;
            }
        }

        private unsafe DealData Data
        {
            get
            {
                return NativeRuntime.Unpin<DealData>(dr->data);
            }
        }

        public string Title
        {
            get { return Data.title; }
            // A null title is stored as an empty string, so a set never stores null.
            set { Data.title = value ?? ""; }
        }

        public string Description
        {
            get { return Data.description; }
            set { Data.description = value ?? ""; }
        }

        public string Comment
        {
            get { return Data.comment; }
            set { Data.comment = value ?? ""; }
        }

        /// <summary>
        /// Sets footnote slot (0 to 2) on the call at a 1-based index of the auction.
        /// </summary>
        public void AddFootNote(string text, int callIndex, int slot)
        {
            // Slot must be 0, 1 or 2. Text and call index go to two parallel arrays at that slot,
            // and null text becomes an empty string.
            Data.footnotes[slot] = text ?? "";
            Data.footnoteCalls[slot] = callIndex;
        }

        public void RemoveFootNote(int slot)
        {
            // Clearing writes empty text and call index 0, which lies outside the 1-based call
            // indexes.
            AddFootNote("", 0, slot);
        }

        /// <summary>
        /// Each of these reads one footnote slot: BidOne reads slot 0, BidTwo slot 1, BidThree slot
        /// 2.
        /// </summary>
        public int Index_BidOne { get { return Data.footnoteCalls[0]; } }

        public int Index_BidTwo { get { return Data.footnoteCalls[1]; } }

        public int Index_BidThree { get { return Data.footnoteCalls[2]; } }

        public string FootNote_BidOne { get { return Data.footnotes[0]; } }

        public string FootNote_BidTwo { get { return Data.footnotes[1]; } }

        public string FootNote_BidThree { get { return Data.footnotes[2]; } }

        /// <summary>
        /// Appends the deal to a library file, which is created if missing.
        /// </summary>
        public unsafe void appendToFile(string path)
        {
            NativeEngine.AppendDealToFile(dr, path);
        }

        public unsafe DealRecordWrapper() : base()
        {
            // If the allocator returns null, dr stays null; if construction throws, the buffer is
            // freed and the exception rethrown.
            sDealRecord* buffer = (sDealRecord*)NativeEngine.@new(268u);
            try
            {
                dr = buffer != null ? NativeEngine.ConstructDealRecord(buffer) : null;
            }
            catch (Exception)
            {
                NativeEngine.delete(buffer);
                throw;
            }
        }

        private unsafe void ReleaseResources()
        {
            // The record's own parts are released before its memory is freed.
            if (dr != null)
            {
                dr->Dispose();
                NativeEngine.delete(dr);
                // Nulling dr makes a later Dispose skip the release.
                dr = null;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
