using System;

namespace Engine {
    /// <summary>
    /// Box around the native CSetOfStatistics.
    /// </summary>
    public class SetOfStatistics : System.IDisposable{
        private unsafe CSetOfStatistics* stats = null;
        
        public unsafe SetOfStatistics(){
            // The raw block is allocated first and constructed in place. If Construct throws,
            // constructed stays false and the finally block deletes the raw block. If allocation
            // returns null, stats is null.
            CSetOfStatistics* memory = (CSetOfStatistics*)NativeRuntime.@new(15228u);
            bool constructed = false;
            try{
                stats = (memory != null) ? memory->Construct() : null;
                constructed = true;
            } finally{
                if (!constructed) { NativeRuntime.delete(memory); }
            }
        }

        /// <summary>
        /// Creates a new native set of statistics and copies the given one into it.
        /// </summary>
        internal unsafe SetOfStatistics(CSetOfStatistics* cstats){
            // The argument is checked before any native memory is allocated.
            if (cstats == null) { throw new System.ArgumentNullException("cstats"); }
            CSetOfStatistics* memory = (CSetOfStatistics*)NativeRuntime.@new(15228u);
            bool constructed = false;
            try{
                stats = (memory != null) ? memory->Construct() : null;
                constructed = true;
            } finally{
                if (!constructed) { NativeRuntime.delete(memory); }
            }
            // Fills the new set from cstats. Only the new set is stored, so cstats stays owned by
            // the caller.
            stats->operator_LeftShift(cstats);
        }

        /// <summary>
        /// Copies the wrapped statistics into the given native set.
        /// </summary>
        /// <returns></returns>
        internal unsafe void GetCSetOfStatistics(CSetOfStatistics* cstats){
            if (cstats == null) { throw new System.ArgumentNullException("cstats"); }
            // The copy runs from the wrapped set into cstats, the reverse of the constructor.
            cstats->operator_LeftShift(stats);
        }

        #region Destructors and finalization
        private unsafe void DisposeCode() {
            // stats is reset after deletion, so a repeated Dispose does nothing.
            if (stats != null) {
                stats->Dispose();
                NativeRuntime.delete(stats);
                stats = null;
            }
        }
        #endregion
        #region IDisposable Members
        protected virtual void Dispose(System.Boolean disposing){
            if(disposing){
                this.DisposeCode();
            }
        }
        public void Dispose(){
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
