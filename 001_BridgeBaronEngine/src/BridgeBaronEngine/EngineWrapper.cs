using System;

namespace BridgeBaronEngine {
    /// <summary>
    /// Exposes the table supervisor of the bridge engine to managed code.
    /// </summary>
    public partial class EngineWrapper : IDisposable {
        // unmanaged handles (raw pointers)
        private unsafe CTableSupervisor* m_pTS;
        /// <summary>
        /// The engine wrapper owns m_pTS and m_pTC. DisposeCode releases them and sets them to
        /// null. After that, InternalState returns -1, and the other getters must not be called.
        /// </summary>
        private unsafe CThreadCommunicator* m_pTC;

        // private variables to be passed around to/from the engine

        private eTableSupervisorState state;
        private ThreadCommunicator tc;

        private bool trickend;
        private bool trickstart;
        private int lastToPlayBid;
        private bool computerCanClaim;
        
        // private variables to store multithreaded data

        private unsafe sDealSourceSpecification* dealSourceSpec;
        private unsafe sCommand* command;
        private unsafe sResult* result;
        private unsafe ln* playerType;
        private unsafe ln* supervisedArray;
        private unsafe sDealRecord* currentdeal;

        private DealRecordWrapper _dr; // initialized in EngineWrapper()
        private unsafe sOneDealAIDatabase* aiDatabase;

        public DealRecordWrapper dealRecord {
            get { return this._dr; }
        }
    
        public bool ComputerCanClaim{
              get { return this.computerCanClaim; }
              set { this.computerCanClaim = value; }
        }
        
        public unsafe bool IsInAuctionPhase{
              // The native flags are ints, and only the value 1 reads as true here.
              get { return this.m_pTS->IsInAuctionPhase == 1; }
        }
        
        public unsafe bool IsInPlayingPhase{
              get { return this.m_pTS->IsInPlayingPhase == 1; }
        }

        public unsafe int InternalState {
              get {
                  // This is the only getter that checks m_pTS. When there is no supervisor it
                  // returns -1, while every other property dereferences m_pTS directly.
                  if (m_pTS != null) { return this.m_pTS->InternalState; } else { return -1; }
              }
        }

        public unsafe int CurrentPlayer{
              get { return this.m_pTS->CurrentPlayer; }
        }
        
        public unsafe int DummyPlayer{
              get { return this.m_pTS->DummyPlayer; }
        }
        
        public unsafe int DeclarerPlayer{
		get { return this.m_pTS->DeclarerPlayer; }
        }
        
        public unsafe bool InDuplicateReplay{
              get { return this.m_pTS->InDuplicateReplay == 1; }
        }
        
        /// <summary>
        /// Signals that the board is empty. We use this to know if any deal is already loaded, if we are starting
        /// a new one or if we are merely dealing the same one again.
        /// </summary>
        public unsafe bool IsDealUninitialized{
              get { return this.m_pTS->isDealTrashed == 1; }
        }
	
	public unsafe int Dealer{
              get { return this.m_pTS->dealer; }
        }
        
        public unsafe int NumberOfCalls{
              get { return this.m_pTS->numberOfBids; }
        }
	
	public unsafe int NumberOfSavedCalls{
              get { return this.m_pTS->numberOfSavedBids; }
        }
        
        public unsafe int CurrentAuctionRound{
              get { 
				int round; 
                int bids = m_pTS->numberOfBids; // getting number of bids
                // Rounds up over groups of four calls. For example, 5 calls give round 2, 8 calls
                // give 2, and 0 calls give 0.
                round = bids / 4; 
                if (bids % 4 != 0) {round += 1;}
                return round;
		}
        }

        public unsafe int MinimumBid{
              get { return this.m_pTS->minimumBidding;}
        }
        
        public unsafe int CurrentContract{
              get { return this.m_pTS->currentContract; }

        }
	
	public unsafe int TrumpSuit{
              get { return this.m_pTS->finalContractTrumpSuit; }
        }

        public unsafe bool IsDoubleLegal{ 
              get{ return this.m_pTS->isDoubleLegal == 1; } 
        }
        public unsafe bool IsRedoubleLegal{ 
              get{ return this.m_pTS->isRedoubleLegal == 1; } 
        } 
        
        public unsafe int Doubling{
              get { return this.m_pTS->doubling; }
        }
	
        public unsafe int FirstTableDeclarerPlayer{
              get { return this.m_pTS->firstTableDeclarerPlayer; }
        }
        
        public unsafe int FirstTableContract{
              get { return this.m_pTS->firstTableContract; }
        }
        
        public unsafe int FirstTableDoubling{
              get { return this.m_pTS->firstTableDoubling; }
        }
        
        public unsafe int FirstTableTrumpSuit{
              get { return this.m_pTS->firstTableTrumpSuit; }
        }
        
        public unsafe int FirstTableNumberOfPlaysToTrick{
              get { return this.m_pTS->firstTableNumberOfPlaysToTrick; }
        }
       
        public unsafe int FirstTableNumberOfTricks{
              get { return this.m_pTS->firstTableNumberOfTricks; }
        }
        
        public wCard getFirstTableCardToTrick(int trick, int positon){
            return this.GetFirstTablePlayArray(trick, positon);
        }

        /// <summary>
        /// Number of cards already played in the trick in progress.
        /// </summary>
        public unsafe int NumberOfPlaysToTrick{
              get { return this.m_pTS->numberOfPlaysToTrick; }
        }
        
        /// <summary>
        /// Number of tricks already played.
        /// </summary>
        public unsafe int NumberOfTricks{
              get { return this.m_pTS->numberOfTricks; }
        }
        
        /// <summary>
        /// Command variety expected next.
        /// </summary>
        public unsafe int NextCommandVarietyExpected{
              get{
                  // This reads through result, so it is valid only before DisposeCode sets result
                  // to null.
                  return (int)this.result->commandVariety;
              }
        }

        /// <summary>
        /// Game status number after the last command was executed
        /// </summary>
        public unsafe int ErrorCode{
              get{
                  return this.result->resultErrorCode;
              }
        }


        /// <summary>
        /// Returns the last card played. Returns null at the start of a trick or when nothing has been played yet.
        /// </summary>
        public unsafe wCard LastCardPlayed{
              get {
                  // trickstart is set by the host through IsTrickStart. While it is set, this
                  // returns null whatever the engine counters say.
                  if (trickstart) { return null; }
                  int totaltricks, totalplaysintrick;
                  CTableSupervisor* m_pTStemp = this.m_pTS;
                  // to get last card played, find the current trick number. If it's 0 and the number of plays in this trick is 0 as well,
                  // then nothing has been played yet.
                  totaltricks = m_pTStemp->numberOfTricks;
                  totalplaysintrick = m_pTStemp->numberOfPlaysToTrick;
                  if (totaltricks == 0 && totalplaysintrick == 0) { return null; }
                  // in the first trick, the last card played is the last play of that trick
                  if (totaltricks == 0) {
                      // During the first trick, the last card sits at position plays - 1. For
                      // example, 2 plays give position 1.
                      return this.GetPlayArray(0, m_pTStemp->numberOfPlaysToTrick - 1);
                  } else {
                      // if no card has been played to the current trick, the last card played is the last play of the previous trick
                      totalplaysintrick = m_pTStemp->numberOfPlaysToTrick;
                      if (totalplaysintrick == 0 && totaltricks > 0) {
                          // A trick has just been completed. Its fourth card, at position 3, is in
                          // trick totaltricks - 1. For example, 5 completed tricks give (4, 3).
                          return this.GetPlayArray(totaltricks - 1, 3);
                      } else {
                          // numberOfTricks counts completed tricks, so it is also the index of the
                          // trick in progress. For example, 5 tricks done and 2 plays give (5, 1).
                          return this.GetPlayArray(totaltricks, totalplaysintrick - 1);
                      }                    
                  }
              }
        }

        /// <summary>
        /// Returns the card played at a position of a trick.
        /// </summary>
        public wCard getCardToTrick(int trick, int positon){
            // trick and position are passed on without a range check.
            return this.GetPlayArray(trick, positon);
        }

        public unsafe int CriticalTrick{
              // This reads through currentdeal, which DisposeCode sets to null.
              get { return this.currentdeal->criticalTrick; }
        }

        public int LastToPlayBid{
              get{ return this.lastToPlayBid; }
              set{ this.lastToPlayBid = value; }
        }
        
        public bool IsTrickEnd{
              get{ return this.trickend; }
              set{ this.trickend = value; }
        }

        public bool IsTrickStart{
              get{ return this.trickstart; }
              set{ this.trickstart = value; }
        }
	
        public string DuplicateScore{
              get{ 
                  return this.getDuplicateScore(); 
              }
        }

        public string RubberScore{
              get{ 
                  return this.getRubberScore(); 
              }
        }
        public int Lower1NTLimit{
              get{ 
                  return this.getNTLimit(0); 
              }
        }
        public int Upper1NTLimit{
              get{ 
                  return this.getNTLimit(1); 
              }
        }
        
        public int Lower2NTLimit{
              get{ 
                  return this.getNTLimit(3); 
              }
        }

        public int Upper2NTLimit{
              get{ 
                  return this.getNTLimit(4); 
              }
        }
        #region Destructors and finalization

        private unsafe void DisposeCode() {
            if (m_pTS != null) {
                // Each native object is disposed before its memory is deleted. Each pointer is
                // then set to null, so a repeated call skips it.
                m_pTS->Dispose();
                NativeRuntime.delete(m_pTS);
                m_pTS = null;
            }
            if (m_pTC != null) {
                m_pTC->Dispose();
                NativeRuntime.delete(m_pTC);
                m_pTC = null;
            }
            if (currentdeal != null) {
                currentdeal->Dispose();
                NativeRuntime.delete(currentdeal);
            }
            currentdeal = null;

            if (command != null) {
                command->Dispose();
                NativeRuntime.delete(command);
            }
            command = null;
            NativeRuntime.delete(result);
            result = null;
            if (playerType != null) {
                // The data buffer is freed through the holder before the holder itself is deleted.
                // Deleting the holder first would leave no way to reach data.
                NativeRuntime.free(playerType->data);
                NativeRuntime.delete(playerType);
            }
            playerType = null;
            if (supervisedArray != null) {
                NativeRuntime.free(supervisedArray->data);
                NativeRuntime.delete(supervisedArray);
            }
            supervisedArray = null;
            if (dealSourceSpec != null) {
                dealSourceSpec->Dispose();
                NativeRuntime.delete(dealSourceSpec);
            }
            dealSourceSpec = null;
        }

        #endregion
        
        public ThreadCommunicator getTC(){
            return this.tc;
        }

        /// <summary>
        /// Loads a deal from a .ppl file.
        /// </summary>
        public bool loadLoadDealFromPPL(string dealsFile, int index){
            return loadLoadDealFromPPL(dealsFile, index, true);
        }

        /// <summary>
        /// Copies the deal from the table supervisor into the given record.
        /// </summary>
        /// <param name="drw"></param>
        /// <returns></returns>
        public unsafe bool copyDeal(DealRecordWrapper drw){
            CTableSupervisor* cts = this.m_pTS;
            if (cts != null) {
                // Any nonzero value selects the duplicate memory table. Note that the
                // InDuplicateReplay property treats only 1 as true.
                if(cts->InDuplicateReplay != 0){
                    cts->CopyDuplicateMemoryTableTo(drw.dr);
                } else{
                    cts->CopyRubberMemoryTableTo(drw.dr);
                }
            }
            // This returns true even when m_pTS is null and drw was left untouched.
            return true;
        }

        /// <summary>
        /// Advances a single step.
        /// </summary>
        public bool stepForward(){
            return stepForward(false);
        }

        /// <summary>
        /// Resets the trick flags and requests the end of the session.
        /// </summary>
        /// <returns></returns>
        public unsafe bool computerClaim(){
            // Clearing both trick flags lets LastCardPlayed read the engine counters again.
            trickend = false;
            trickstart = false;
            // This uses the same value as resetLastToPlayBid.
            lastToPlayBid = 4;
            // This only sets the next command variety and runs nothing here. The method always
            // returns false.
            command->commandVariety = eCommandVariety.cv_EndOfSession;
            return false;
        }

        public wCard getPlayHint(int player, bool humanOnly){
            return getPlayHint(player, humanOnly, false);
        }

        /// <summary>
        /// Resets the last player to bid.
        /// </summary>
        public void resetLastToPlayBid() {
            lastToPlayBid = 4;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing){
            // Native memory is released only when disposing is true. A call with false frees
            // nothing.
            if(disposing){
                this.DisposeCode();
            }
        }
        public void Dispose(){
            this.Dispose(true);
            // The finalizer is suppressed because the native memory has already been released.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
