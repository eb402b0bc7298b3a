/*
 * Keeps a managed handle on one native hand-evaluation record that is allocated and constructed
 * here. Its totals are exposed as int properties and its per-suit values as fresh four-element
 * arrays. The internal constructor and GetSHandEvaluationData use CopyHandEvaluationData to copy
 * whole records between this object and a caller's native record. The record is released only
 * through Dispose, with a destroy call before its memory is freed.
 */
using System;
using System.Runtime.InteropServices;

namespace BridgeBaronEngine
{
    /// <summary>
    /// Owns a 44-byte native evaluation record built in place. The exposed ints sit at byte offsets
    /// 20 through 40 and must match the native sHandEvaluationData layout. Bytes 0 to 19 hold the
    /// per-suit counts, read through the Suit arrays (index 0..3 = clubs, diamonds, hearts, spades).
    /// </summary>
    public class HandEvaluationData : IDisposable
    {
        private unsafe sHandEvaluationData* data;

        public unsafe int HighCardPoints
        {
            get
            {
                return *(int*)((byte*)data + 20);
            }
            set
            {
                *(int*)((byte*)data + 20) = value;
            }
        }

        public unsafe int DistributionPoints
        {
            get
            {
                return *(int*)((byte*)data + 24);
            }
            set
            {
                *(int*)((byte*)data + 24) = value;
            }
        }

        public unsafe int BiddingPoints
        {
            get
            {
                return *(int*)((byte*)data + 28);
            }
            set
            {
                *(int*)((byte*)data + 28) = value;
            }
        }

        public unsafe int QuickTricksX2
        {
            get
            {
                return *(int*)((byte*)data + 32);
            }
            set
            {
                *(int*)((byte*)data + 32) = value;
            }
        }

        public unsafe int PlayingTricksX2
        {
            get
            {
                return *(int*)((byte*)data + 36);
            }
            set
            {
                *(int*)((byte*)data + 36) = value;
            }
        }

        public unsafe int TotalPoints
        {
            get
            {
                return *(int*)((byte*)data + 40);
            }
            set
            {
                *(int*)((byte*)data + 40) = value;
            }
        }

        /// <summary>
        /// Each suit array is a new copy, so writing into it does not change the native record.
        /// </summary>
        public int[] SuitHighCardPoints
        {
            get { return Suits(0); }
        }

        public int[] SuitDistributionPoints
        {
            get { return Suits(1); }
        }

        public int[] SuitBiddingPoints
        {
            get { return Suits(2); }
        }

        public int[] SuitQuickTricksX2
        {
            get { return Suits(3); }
        }

        public int[] SuitPlayingTricksX2
        {
            get { return Suits(4); }
        }

        /// <summary>
        /// count picks a group of four entries, not a length. Group g reads suits[g * 4] through
        /// suits[g * 4 + 3], so Suits(2) reads entries 8 to 11, and groups 0 to 4 cover all 20
        /// entries.
        /// </summary>
        private unsafe int[] Suits(int count)
        {
            int[] values = new int[4];
            for (int suit = 0; suit < 4; suit++)
            {
                values[suit] = data->suits[count * 4 + suit];
            }
            return values;
        }

        public unsafe HandEvaluationData() : base()
        {
            // If the allocator returns null, data stays null; if construction throws, the buffer
            // is freed and the exception rethrown.
            sHandEvaluationData* buffer = (sHandEvaluationData*)NativeEngine.@new(44u);
            try
            {
                data = buffer != null ? NativeEngine.ConstructHandEvaluationData(buffer) : null;
            }
            catch (Exception)
            {
                NativeEngine.delete(buffer);
                throw;
            }
        }

        internal unsafe HandEvaluationData(sHandEvaluationData* sdata) : base()
        {
            // The null check runs before anything is allocated, so a null source leaves nothing to
            // free.
            if (sdata == null)
            {
                throw new ArgumentNullException("sdata");
            }
            sHandEvaluationData* buffer = (sHandEvaluationData*)NativeEngine.@new(44u);
            try
            {
                data = buffer != null ? NativeEngine.ConstructHandEvaluationData(buffer) : null;
            }
            catch (Exception)
            {
                NativeEngine.delete(buffer);
                throw;
            }
            // Copies from the caller's record into the new one; the destination comes first in the
            // argument list.
            NativeEngine.CopyHandEvaluationData(data, sdata);
        }

        internal unsafe void GetSHandEvaluationData(sHandEvaluationData* sdata)
        {
            if (sdata == null)
            {
                throw new ArgumentNullException("sdata");
            }
            // Copies in the other direction, from this record into the caller's.
            NativeEngine.CopyHandEvaluationData(sdata, data);
        }

        private unsafe void ReleaseResources()
        {
            sHandEvaluationData* evaluation = data;
            if (evaluation != null)
            {
                // Clearing data before the native calls makes a second Dispose do nothing.
                data = null;
                NativeEngine.DestroyHandEvaluationData(evaluation);
                NativeEngine.delete(evaluation);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // There is no finalizer, so a record is freed only when Dispose is called.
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
