/*
 * Owns a 380-byte native expert-play record and fills its conditions by writing ints at fixed byte
 * offsets. These cover the current player, one card, and min/max pairs for tricks, plays, suit
 * lengths, led-suit length, this trick's ranks and suits, and per-player suit lengths and ranks.
 * Each range setter treats -1 as "leave alone" and applies num, then minNum, then maxNum, so a
 * later argument overwrites what an earlier one wrote. getExpertPlatRef builds a caller's record
 * from this one. The record is freed by Dispose or by the finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace BridgeBaronEngine
{
    public class ExpertPlayWrapper : IDisposable
    {
        public unsafe sExpertPlay* expertPlay;

        public unsafe int currentPlayer
        {
            get
            {
                return *(int*)expertPlay;
            }
            set
            {
                *(int*)expertPlay = value;
            }
        }

        /// <summary>
        /// Suit goes to byte 4 and rank to byte 8, the reverse of the argument order.
        /// </summary>
        public unsafe void setCard(int rank, int suit)
        {
            *(int*)((byte*)expertPlay + 4) = suit;
            *(int*)((byte*)expertPlay + 8) = rank;
        }

        public unsafe void setNumTricks(int num, int minNum, int maxNum)
        {
            // The tricks range keeps its min at byte 12 and its max at 16. Calls trace as follows:
            // (-1, 3, 5) gives 3..5; (4, -1, -1) gives 4..4; and (-1, 3, -1) gives 3..3, because
            // minNum also resets the max.
            if (num > -1)
            {
                *(int*)((byte*)expertPlay + 16) = num;
                *(int*)((byte*)expertPlay + 12) = num;
            }
            if (minNum > -1)
            {
                *(int*)((byte*)expertPlay + 12) = minNum;
                *(int*)((byte*)expertPlay + 16) = minNum;
            }
            if (maxNum > -1)
            {
                *(int*)((byte*)expertPlay + 16) = maxNum;
            }
        }

        public unsafe void setNumPlays(int num, int minNum, int maxNum)
        {
            // The plays range keeps its min at byte 20 and its max at 24, with the same order of
            // writes as setNumTricks.
            if (num > -1)
            {
                *(int*)((byte*)expertPlay + 24) = num;
                *(int*)((byte*)expertPlay + 20) = num;
            }
            if (minNum > -1)
            {
                *(int*)((byte*)expertPlay + 20) = minNum;
                *(int*)((byte*)expertPlay + 24) = minNum;
            }
            if (maxNum > -1)
            {
                *(int*)((byte*)expertPlay + 24) = maxNum;
            }
        }

        public unsafe void setSuitLen(int index, int minNum, int maxNum)
        {
            // Pairs sit at 28 + index * 8 for the min and 32 + index * 8 for the max, so index 2
            // writes bytes 44 and 48. The caller keeps index in range.
            if (minNum > -1)
            {
                *(int*)((byte*)expertPlay + index * 8 + 28) = minNum;
                *(int*)((byte*)expertPlay + index * 8 + 32) = minNum;
            }
            if (maxNum > -1)
            {
                *(int*)((byte*)expertPlay + index * 8 + 32) = maxNum;
            }
        }

        public unsafe void setLedSuitLen(int num, int minNum, int maxNum)
        {
            // The led-suit length keeps its min at byte 60 and its max at 64.
            if (num > -1)
            {
                *(int*)((byte*)expertPlay + 64) = num;
                *(int*)((byte*)expertPlay + 60) = num;
            }
            if (minNum > -1)
            {
                *(int*)((byte*)expertPlay + 60) = minNum;
                *(int*)((byte*)expertPlay + 64) = minNum;
            }
            if (maxNum > -1)
            {
                *(int*)((byte*)expertPlay + 64) = maxNum;
            }
        }

        public unsafe void setThisTrickRank(int index, int minNum, int maxNum)
        {
            // A negative index leaves the record unchanged. Pairs start at byte 76, so index 1
            // writes the min at 84 and the max at 88.
            if (index >= 0)
            {
                if (minNum > -1)
                {
                    *(int*)((byte*)expertPlay + index * 8 + 76) = minNum;
                    *(int*)((byte*)expertPlay + index * 8 + 80) = minNum;
                }
                if (maxNum > -1)
                {
                    *(int*)((byte*)expertPlay + index * 8 + 80) = maxNum;
                }
            }
        }

        public unsafe void setThisTrickSuit(int index, int minNum, int maxNum)
        {
            // Works like setThisTrickRank, with pairs starting at byte 100; index 0 uses bytes 100
            // and 104.
            if (index >= 0)
            {
                if (minNum > -1)
                {
                    *(int*)((byte*)expertPlay + index * 8 + 100) = minNum;
                    *(int*)((byte*)expertPlay + index * 8 + 104) = minNum;
                }
                if (maxNum > -1)
                {
                    *(int*)((byte*)expertPlay + index * 8 + 104) = maxNum;
                }
            }
        }

        public unsafe void setPlayerLen(int pindex, int sindex, int num, int minNum, int maxNum)
        {
            if (pindex < 0)
                return;
            if (sindex < 0)
                return;
            // With k = pindex * 4 + sindex, the min sits at 124 + 8k and the max at (k + 16) * 8 =
            // 128 + 8k. For example, pindex 1 and sindex 2 give k = 6, with the min at 172 and the
            // max at 176.
            if (num > -1)
            {
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex + 16) * 8) = num;
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex) * 8 + 124) = num;
            }
            if (minNum > -1)
            {
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex) * 8 + 124) = minNum;
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex + 16) * 8) = minNum;
            }
            if (maxNum > -1)
            {
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex + 16) * 8) = maxNum;
            }
        }

        public unsafe void setPlayerRanks(int pindex, int sindex, int num, int minNum, int maxNum)
        {
            if (pindex < 0)
                return;
            if (sindex < 0)
                return;
            // Uses the same scheme from byte 252: the min at 252 + 8k and the max at (k + 32) * 8
            // = 256 + 8k. So k = 0 writes bytes 252 and 256, and k = 15 writes 372 and 376, inside
            // the 380 bytes.
            if (num > -1)
            {
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex + 32) * 8) = num;
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex) * 8 + 252) = num;
            }
            if (minNum > -1)
            {
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex) * 8 + 252) = minNum;
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex + 32) * 8) = minNum;
            }
            if (maxNum > -1)
            {
                *(int*)((byte*)expertPlay + (pindex * 4 + sindex + 32) * 8) = maxNum;
            }
        }

        public unsafe sExpertPlay* getExpertPlatRef(sExpertPlay* xepdat)
        {
            // The native call receives the caller's buffer plus this record. The caller owns that
            // buffer and the pointer returned.
            NativeEngine.ConstructExpertPlay(xepdat, expertPlay);
            return xepdat;
        }

        public unsafe ExpertPlayWrapper() : base()
        {
            // If the allocator returns null, expertPlay stays null; if construction throws, the
            // buffer is freed and the exception rethrown.
            sExpertPlay* buffer = (sExpertPlay*)NativeEngine.@new(380u);
            try
            {
                expertPlay = buffer != null ? NativeEngine.ConstructExpertPlay(buffer) : null;
            }
            catch (Exception)
            {
                NativeEngine.delete(buffer);
                throw;
            }
        }

        ~ExpertPlayWrapper()
        {
            // Dispose ignores the flag here, so the finalizer frees the record too.
            Dispose(false);
        }

        private unsafe void ReleaseResources()
        {
            if (expertPlay != null)
            {
                // The memory is freed with delete alone, with no separate destroy call.
                NativeEngine.delete(expertPlay);
                // Nulling the field makes a second release skip the delete.
                expertPlay = null;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ReleaseResources();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
