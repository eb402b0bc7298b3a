using System;
using System.Collections.Generic;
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

        public unsafe DealGeneratorWrapper()
        {
            dealGenerator = (CDealGenerator*)NativeEngine.@new((uint)sizeof(CDealGenerator));
            sDealPatterns = NativeEngine.ConstructDealPatterns((DealPatternVector*)NativeEngine.@new((uint)sizeof(DealPatternVector)));
            eDGDealTypes = (DealTypeVector*)NativeEngine.@new((uint)sizeof(DealTypeVector));
        }

        /// <summary>
        /// Sets a seat's (0..3 = N, E, S, W) condition, in the order of the hand condition panel:
        /// 0..3 the length of clubs, diamonds, hearts, spades, 4 total points, 5 high-card points.
        /// A condition never set allows any value.
        /// </summary>
        public unsafe void setHandCondition(int seat, int condition, int min, int max)
        {
            NativeEngine.SetHandCondition(sDealPatterns, seat, condition, min, max);
        }

        /// <summary>
        /// The auction condition: its dealer (0..3 = N, E, S, W; -1 any) and its calls.
        /// </summary>
        public unsafe void setAuction(int dealer, List<int> calls)
        {
            NativeEngine.SetAuction(sDealPatterns, dealer, calls);
        }

        /// <summary>
        /// Adds a convention's deal type to practise; numberOfDealsPerType deals are wanted for each.
        /// </summary>
        public unsafe void addConvention(int dealType)
        {
            NativeEngine.AddDealType(eDGDealTypes, dealType);
        }

        /// <summary>
        /// Searches deal numbers from startDealNumber on for numberOfDealsPerType deals that meet
        /// every condition, and returns when the search is complete.
        /// </summary>
        public unsafe void generateDeals()
        {
            NativeEngine.GenerateDeals(dealGenerator, sDealPatterns, eDGDealTypes, _startDealNumber, _dealsPerType);
        }

        /// <summary>
        /// The deals found so far, in the order found.
        /// </summary>
        public unsafe List<DGResult> foundDeals
        {
            get
            {
                List<DGResult> deals = new List<DGResult>();
                int[] found = NativeEngine.dealsFound(dealGenerator);
                int[] types = NativeEngine.dealTypesFound(dealGenerator);
                for (int i = 0; i < found.Length; i++)
                {
                    deals.Add(new DGResult(found[i], types[i]));
                }
                return deals;
            }
        }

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
                sDealPatterns = null;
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
