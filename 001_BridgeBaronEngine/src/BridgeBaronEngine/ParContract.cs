/*
 * Runs a par contract analysis on the deal the engine's table holds now and exposes the results as
 * plain numbers. The constructor borrows the engine's thread communicator and allocates one native
 * analysis record, which the result getters read. Calculate clears the cancel flags, copies the
 * current deal out of the engine, and passes its hands, dealer and vulnerability to the native
 * analyser. CancelCalculation raises the flags on that shared communicator. Dispose frees only the
 * analysis record.
 */
using System;

namespace BridgeBaronEngine {
    /// <summary>
    /// Exposes the results of a par contract analysis.
    /// </summary>
    public class ParContract:IDisposable {
        // unmanaged handles (raw pointers)
        private unsafe CTableSupervisor* m_pTS;
        private unsafe CThreadCommunicator* m_pTC;
        private unsafe sDealSourceSpecification* dealSourceSpec;
        private unsafe sCommand* command;
        private unsafe sResult* result;
        private unsafe sParContractAnalysis* parContractAnalysis;
        private readonly EngineWrapper engine;

        /// <summary>
        /// Ties the analysis to the engine's table and its thread communicator. Until a
        /// calculation ends, parContract is 133 (still calculating).
        /// </summary>
        public unsafe ParContract(EngineWrapper engine) {
            this.engine = engine;
            // This is the engine's own communicator pointer, not a new one, so the cancel and exit
            // flags written here are on the same communicator the engine holds.
            m_pTC = engine.getTC().tc;
            parContractAnalysis = (sParContractAnalysis*)NativeRuntime.@new((uint)sizeof(sParContractAnalysis));
            parContractAnalysis->parContract = Scoring.NoCall;
        }

        /// <summary>
        /// Analyses the deal on the table now; false when CancelCalculation stopped it, and then
        /// parContract stays -1 until the next calculation.
        /// </summary>
        public unsafe bool Calculate() {
            // The chained assignment clears both flags; without it, a cancel left over from an
            // earlier run would keep parContract reporting -1 after this run.
            m_pTC->isExitRequested = m_pTC->cancelParResult = 0;
            parContractAnalysis->parContract = Scoring.NoCall;
            // The record is temporary. copyDeal fills it from the duplicate table when
            // InDuplicateReplay is set, and from the rubber table otherwise. The using block frees
            // it once the analyser has returned.
            using (DealRecordWrapper deal = new DealRecordWrapper()) {
                engine.copyDeal(deal);
                DealData data = NativeRuntime.Unpin<DealData>(deal.dr->data);
                // The hands come from the owner field of the pinned DealData and are passed with
                // the deal's dealer and vulnerability. The analyser's bool result is what
                // Calculate returns.
                return NativeEngine.AnalyseParContract(parContractAnalysis, data.owner, deal.dr->dealer, deal.dr->vulnerability, m_pTC);
            }
        }

        /// <summary>
        /// Tricks each seat (0..3 = N, E, S, W) takes in each strain (0..4 = clubs, diamonds,
        /// hearts, spades, notrump).
        /// </summary>
        public unsafe int[][] TricksAvailable {
            get {
                // Each get builds a new 4 by 5 array copied from the flat native table, so
                // changing it leaves the analysis untouched. The table holds seat-major rows of
                // five; for example, South (2) in notrump (4) reads index 2*5+4 = 14.
                int[][] tricks = new int[4][];
                for (int seat = 0; seat < 4; seat++) {
                    tricks[seat] = new int[5];
                    for (int strain = 0; strain < 5; strain++) { tricks[seat][strain] = parContractAnalysis->tricksAvailable[seat * 5 + strain]; }
                }
                return tricks;
            }
        }


        /// <summary>
        /// The par contract. -1 means that this analysis was cancelled.
        /// </summary>
        /// <value>The par contract.</value>
        public unsafe int parContract{
              get { 
                  // The cancel flag is checked before the record is read, so after
                  // CancelCalculation this returns -1 whatever value the record holds.
                  if(this.m_pTC->cancelParResult != 0) { return -1; }
                  return this.parContractAnalysis->parContract;
              }
        }
        public unsafe int parContractDoubling{
              get { 
                  return this.parContractAnalysis->parDoubling;
              }
        }

        public unsafe int parContractDeclarer{
              get { 
                  return this.parContractAnalysis->parContractDeclarer;
              }
        }

        public unsafe int parContractScore{
              get { 
                  return this.parContractAnalysis->parContractScore;
              }
        }
        
        public unsafe int parContractTricks{
              get { 
                  return this.parContractAnalysis->parContractTricks;
              }
        }

        public unsafe int NorthSouthBestScoringContract{ // as opposed to the best-scoring contract being also the highest one possible
              get { 
                  return this.parContractAnalysis->northSouthBestScoringContract;
              }
        }

        public unsafe int NorthSouthBestScoringContractScore{ 
              get { 
                  return this.parContractAnalysis->northSouthBestScoringContractScore;
              }
        }

        public unsafe int NorthSouthBestScoringContractDeclarer{ 
              get { 
                  return this.parContractAnalysis->northSouthBestScoringContractPlayer;
              }
        }

        public unsafe int NorthSouthHighestMakingContract{ 
              get { 
                  return this.parContractAnalysis->northSouthHighestMakingContract;
              }
        }

        public unsafe int NorthSouthHighestMakingContractScore{ 
              get { 
                  return this.parContractAnalysis->northSouthHighestMakingContractScore;
              }
        }

        public unsafe int NorthSouthHighestMakingContractDeclarer{ 
              get { 
                  return this.parContractAnalysis->northSouthHighestMakingContractPlayer;
              }
        }


        public unsafe int EastWestBestScoringContract{ 
              get { 
                  return this.parContractAnalysis->eastWestBestScoringContract;
              }
        }

        public unsafe int EastWestBestScoringContractScore{ 
              get { 
                  return this.parContractAnalysis->eastWestBestScoringContractScore;
              }
        }
        
        public unsafe int EastWestBestScoringContractDeclarer{ 
              get { 
                  return this.parContractAnalysis->eastWestBestScoringContractPlayer;
              }
        }
        
        public unsafe int EastWestHighestMakingContract{ 
              get { 
                  return this.parContractAnalysis->eastWestHighestMakingContract;
              }
        }

        public unsafe int EastWestHighestMakingContractScore{ 
              get { 
                  return this.parContractAnalysis->eastWestHighestMakingContractScore;
              }
        }

        public unsafe int EastWestHighestMakingContractDeclarer{ 
              get { 
                  return this.parContractAnalysis->eastWestHighestMakingContractPlayer;
              }
        }

        public unsafe bool RequestedExit{ 
              get { 
                  // This is true only when the flag holds exactly 1, as CancelCalculation sets it;
                  // Calculate clears it back to 0.
                  return this.m_pTC->isExitRequested == 1;
              }
        }

        #region Destructors and finalization

        /// <summary>
        /// Frees the analysis record. The table and thread communicator belong to the engine.
        /// </summary>
        private unsafe void DisposeCode() {
            NativeRuntime.delete(parContractAnalysis);
            parContractAnalysis = null;
        }
        public unsafe void CancelCalculation() {
            // Both flags are set on the shared communicator. isExitRequested asks the running
            // analysis to stop, and cancelParResult makes parContract report -1 until Calculate
            // clears it.
            this.m_pTC->isExitRequested = 1;
            this.m_pTC->cancelParResult = 1;
        }
        #endregion
 
        #region IDisposable Members


        protected virtual void Dispose(bool disposing){
            // This calls DisposeCode only when disposing is true.
            if(disposing){
                this.DisposeCode();
            }
        }
        /// <summary>
        /// Afterwards parContractAnalysis is null, so Calculate and every getter that reads the
        /// analysis record must no longer be called.
        /// </summary>
        public void Dispose(){
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
