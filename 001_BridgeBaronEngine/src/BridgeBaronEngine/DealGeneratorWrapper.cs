using System;
using System.Runtime.InteropServices;

namespace BridgeBaronEngine
{
    /// <summary>
    /// Holds the settings for a practice deal search. The counts and the completion flag are read
    /// live from the native generator, not cached.
    /// </summary>
    public class DealGeneratorWrapper : IDisposable
    {
        private unsafe CDealGenerator* dealGenerator;

        private unsafe DealPatternVector* sDealPatterns;

        private unsafe DealTypeVector* eDGDealTypes;

        private unsafe CConvPracticeDB* cconvPracticeDB;
        private int _startDealNumber;
        private short _dealsPerType;
        private bool _generateNearMisses;
        private BiddingConventionCard _biddingConventionCard;

        public BiddingConventionCard biddingConventionCard
        {
            get
            {
                return _biddingConventionCard;
            }
            set
            {
                _biddingConventionCard = value;
            }
        }

        public int startDealNumber
        {
            get
            {
                return _startDealNumber;
            }
            set
            {
                _startDealNumber = value;
            }
        }

        public int numberOfDealsPerType
        {
            get
            {
                return _dealsPerType;
            }
            set
            {
                // Truncates to 16 bits, so out-of-range values wrap. For example, 40000 is stored
                // as 40000 - 65536 = -25536.
                _dealsPerType = (short)value;
            }
        }

        public bool generateNearMisses
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return _generateNearMisses;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                _generateNearMisses = value;
            }
        }

        public unsafe int numberOfDealsSearched => NativeEngine.numberOfDealsSearched(dealGenerator);

        public unsafe int numberOfDealsFound => NativeEngine.numberOfDealsFound(dealGenerator);

        /// <summary>
        /// Same native call as numberOfDealsSearched.
        /// </summary>
        public unsafe int DealsSearched => NativeEngine.numberOfDealsSearched(dealGenerator);

        public unsafe bool SearchComplete
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return NativeEngine.isSearchComplete(dealGenerator);
            }
        }

        /// <summary>
        /// Only the deal-pattern vector is released here. It is destroyed before its memory is
        /// freed.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            DealPatternVector* patterns = sDealPatterns;
            if (patterns != null)
            {
                NativeEngine.DestroyDealPatterns(patterns);
                NativeEngine.delete(patterns);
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
