/*
 * Holds the figures for one bridge deal in a fixed 96-byte unmanaged block so they can be
 * exchanged with native structures of the same layout. These figures are the dealer,
 * vulnerability, declarer, contract, doubling, tricks and raw score for two tables, plus the
 * rubber counts and a score range. The class allocates the block with Marshal.AllocHGlobal and
 * runs Initialize on it. Each public property then reads or writes one field directly through the
 * pointer, with no range checks. The internal constructor and GetSSingleDealStatistic move values
 * in and out with CopySSingleDealStatisticTo, so each wrapper keeps its own block instead of
 * holding a caller's pointer. Dispose calls Destroy, frees the block and clears the pointer.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0693
#pragma warning disable 0693
#pragma warning disable 1572
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0693
#pragma warning disable 0693
#pragma warning disable 1572

namespace Engine {
    public partial class SingleDealStatistic : IDisposable {

        [StructLayout(LayoutKind.Explicit, Size=96)]
        internal unsafe partial struct sSingleDealStatistic {

            /// <summary>
            /// Explicit offsets pin each field to a byte position in the 96-byte block, and the two
            /// vulnerability flags are marshaled as single bytes at 4 and 5.
            /// </summary>
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I4)]
            public BridgeBaronEngine.RelativePosition DealerPosition;

            [FieldOffset(4)]
            [MarshalAs (UnmanagedType.U1)]
            public bool SelfVulnerable;

            [FieldOffset(5)]
            [MarshalAs (UnmanagedType.U1)]
            public bool OpponentsVulnerable;
            
            /// <summary>
            /// Declarer data starts at byte 24, so bytes 6 to 23 sit between the vulnerability
            /// flags and this field. Changing any offset moves where every copy reads and writes.
            /// </summary>
            [FieldOffset(24)]
            [MarshalAs(UnmanagedType.I4)]
            public BridgeBaronEngine.RelativePosition DeclarerPosition;
            [FieldOffset(28)]
            [MarshalAs (UnmanagedType.I4)]
            public int Contract;
            [FieldOffset(32)]
            [MarshalAs (UnmanagedType.I4)]
            public int Doubling;
            [FieldOffset(36)]
            [MarshalAs (UnmanagedType.I4)]
            public int DelcarerTricks;
            [FieldOffset(40)]
            [MarshalAs (UnmanagedType.I4)]
            public int RawScore;
            [FieldOffset(44)]
            [MarshalAs (UnmanagedType.I4)]
            public int ScoringMethod;

            /// <summary>
            /// The rubber counts sit at 48 and 52 and GamesWonForPartnershipWinningRubber at 56.
            /// The next field starts at 64, which leaves four bytes after it.
            /// </summary>
            [FieldOffset(48)]
            [MarshalAs (UnmanagedType.I4)]
            public int RubberGamesWonOrLostThisDeal;
            [FieldOffset(52)]
            [MarshalAs (UnmanagedType.I4)]
            public int RubbersWonOrLostThisDeal;
            [FieldOffset(56)]
            [MarshalAs (UnmanagedType.I4)]
            public int GamesWonForPartnershipWinningRubber;
            /// <summary>
            /// AppropriateScore, MinimumScorePossible and MaximumScorePossible are three
            /// consecutive ints covering bytes 64 to 75.
            /// </summary>
            [FieldOffset(64)]
            [MarshalAs (UnmanagedType.I4)]
            public int AppropriateScore;
            [FieldOffset(68)]
            [MarshalAs (UnmanagedType.I4)]
            public int MinimumScorePossible;
            [FieldOffset(72)]
            [MarshalAs (UnmanagedType.I4)]
            public int MaximumScorePossible;
            
            /// <summary>
            /// The second-table group repeats declarer, contract, doubling, tricks and raw score in
            /// five ints from 76 to 95, ending exactly at the declared size of 96.
            /// </summary>
            [FieldOffset(76)]
            [MarshalAs (UnmanagedType.I4)]
            public BridgeBaronEngine.RelativePosition SecondTableDeclarerPosition;
            [FieldOffset(80)]
            [MarshalAs (UnmanagedType.I4)]
            public int SecondTableContract;
            [FieldOffset(84)]
            [MarshalAs (UnmanagedType.I4)]
            public int SecondTableDoubling;
            [FieldOffset(88)]
            [MarshalAs (UnmanagedType.I4)]
            public int SecondTableDeclarerTricks;
            [FieldOffset(92)]
            [MarshalAs (UnmanagedType.I4)]
            public int SecondTableRawScore;
        }

        /// <summary>
        /// This is the block owned by the instance. It becomes null after ReleaseResources, and the
        /// properties dereference it without a check.
        /// </summary>
        private unsafe sSingleDealStatistic* stat;

        /// <summary>
        /// Each property is a direct read or write of one field in the block, so a value set here
        /// is what the next GetSSingleDealStatistic call copies out.
        /// </summary>
        public unsafe BridgeBaronEngine.RelativePosition DealerPosition {
            get { return stat -> DealerPosition; }
            set { stat -> DealerPosition = value; }
        }

        public unsafe bool SelfVulnerable {
            get { return stat -> SelfVulnerable; }
            set { stat -> SelfVulnerable = value; }
        }

        public unsafe bool OpponentsVulnerable {
            get { return stat -> OpponentsVulnerable; }
            set { stat -> OpponentsVulnerable = value; }
        }

        public unsafe BridgeBaronEngine.RelativePosition DeclarerPosition {
            get { return stat -> DeclarerPosition; }
            set { stat -> DeclarerPosition = value; }
        }

        public unsafe int Contract {
            get { return stat -> Contract; }
            set { stat -> Contract = value; }
        }

        public unsafe int Doubling {
            get { return stat -> Doubling; }
            set { stat -> Doubling = value; }
        }

        public unsafe int DelcarerTricks {
            get { return stat -> DelcarerTricks; }
            set { stat -> DelcarerTricks = value; }
        }

        public unsafe int RawScore {
            get { return stat -> RawScore; }
            set { stat -> RawScore = value; }
        }

        public unsafe int ScoringMethod {
            get { return stat -> ScoringMethod; }
            set { stat -> ScoringMethod = value; }
        }

        public unsafe int RubberGamesWonOrLostThisDeal {
            get { return stat -> RubberGamesWonOrLostThisDeal; }
            set { stat -> RubberGamesWonOrLostThisDeal = value; }
        }

        public unsafe int RubbersWonOrLostThisDeal {
            get { return stat -> RubbersWonOrLostThisDeal; }
            set { stat -> RubbersWonOrLostThisDeal = value; }
        }

        public unsafe int GamesWonForPartnershipWinningRubber {
            get { return stat -> GamesWonForPartnershipWinningRubber; }
            set { stat -> GamesWonForPartnershipWinningRubber = value; }
        }

        public unsafe int AppropriateScore {
            get { return stat -> AppropriateScore; }
            set { stat -> AppropriateScore = value; }
        }

        public unsafe int MinimumScorePossible {
            get { return stat -> MinimumScorePossible; }
            set { stat -> MinimumScorePossible = value; }
        }

        public unsafe int MaximumScorePossible {
            get { return stat -> MaximumScorePossible; }
            set { stat -> MaximumScorePossible = value; }
        }

        public unsafe BridgeBaronEngine.RelativePosition SecondTableDeclarerPosition {
            get { return stat -> SecondTableDeclarerPosition; }
            set { stat -> SecondTableDeclarerPosition = value; }
        }

        public unsafe int SecondTableContract {
            get { return stat -> SecondTableContract; }
            set { stat -> SecondTableContract = value; }
        }

        public unsafe int SecondTableDoubling {
            get { return stat -> SecondTableDoubling; }
            set { stat -> SecondTableDoubling = value; }
        }

        public unsafe int SecondTableDeclarerTricks {
            get { return stat -> SecondTableDeclarerTricks; }
            set { stat -> SecondTableDeclarerTricks = value; }
        }

        public unsafe int SecondTableRawScore {
            get { return stat -> SecondTableRawScore; }
            set { stat -> SecondTableRawScore = value; }
        }

        /// <summary>
        /// Because of the explicit Size, sizeof returns 96 here, and Initialize runs before any
        /// property can be read.
        /// </summary>
        public unsafe SingleDealStatistic () {
            stat = (sSingleDealStatistic*)Marshal.AllocHGlobal(sizeof(sSingleDealStatistic));
            stat -> Initialize();
        }

        /// <summary>
        /// A null source throws before any memory is allocated. Initialize prepares the new block
        /// before the copy, and the caller keeps ownership of sstat while this instance holds only
        /// its own block.
        /// </summary>
        internal unsafe SingleDealStatistic (sSingleDealStatistic* sstat) {
            if (sstat == null) {
                throw new ArgumentNullException("sstat");
            }
            stat = (sSingleDealStatistic*)Marshal.AllocHGlobal(sizeof(sSingleDealStatistic));
            stat -> Initialize();
            sstat -> CopySSingleDealStatisticTo(stat);
        }

        /// <summary>
        /// Copies into a block that the caller supplies, which must be non-null. The caller stays
        /// responsible for freeing that block.
        /// </summary>
        internal unsafe void GetSSingleDealStatistic (sSingleDealStatistic* sstat) {
            if (sstat == null) {
                throw new ArgumentNullException("sstat");
            }
            stat -> CopySSingleDealStatisticTo(sstat);
        }

        /// <summary>
        /// Destroy runs before FreeHGlobal. Setting stat to null makes a repeated call find null
        /// and do nothing.
        /// </summary>
        private unsafe void ReleaseResources () {
            sSingleDealStatistic* v = stat;
            if (v != null) {
                v -> Destroy();
                Marshal.FreeHGlobal((IntPtr)v);
                stat = null;
            }
        }

        /// <summary>
        /// Only the disposing path frees the block, and the public Dispose then calls
        /// GC.SuppressFinalize.
        /// </summary>
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                ReleaseResources();
            }
        }

        public void Dispose () {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }


}
