/*
 * Owns an 8-byte native card with the suit int at byte 0 and the rank int at byte 4. Suit and
 * CardSuit are two names for the same field, and Tag packs both values into one int.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class wCard : IDisposable
    {
        private unsafe sCard* card;

        internal unsafe wCard(int suit, int rank)
        {
            // A plain allocation with no native constructor; both fields are set right after it.
            card = (sCard*)NativeEngine.@new(8u);
            card->suit = suit;
            card->rank = rank;
        }

        public unsafe int CardSuit
        {
            get
            {
                return *(int*)card;
            }
            set
            {
                *(int*)card = value;
            }
        }

        public unsafe int Rank
        {
            get
            {
                return *(int*)((byte*)card + 4);
            }
            set
            {
                *(int*)((byte*)card + 4) = value;
            }
        }

        public unsafe int Suit
        {
            get
            {
                return *(int*)card;
            }
            set
            {
                *(int*)card = value;
            }
        }

        public unsafe int Tag
        {
            get
            {
                sCard* current = card;
                // Multiplies suit by 8192 (2 to the 13th) and ORs in the rank, so suit 2 with rank
                // 12 gives 16384 | 12 = 16396. Ranks below 8192 never overlap the suit part.
                return *(int*)current * 8192 | *(int*)((byte*)current + 4);
            }
        }

        private unsafe void ReleaseResources()
        {
            NativeEngine.delete(card);
            card = null;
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
