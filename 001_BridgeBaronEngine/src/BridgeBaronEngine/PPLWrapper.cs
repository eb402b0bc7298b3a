using System;
using std;

namespace BridgeBaronEngine {
    /// <summary>
    /// Exposes deals loaded from .ppl files.
    /// </summary>
    public class PPLWrapper : System.IDisposable {
        /// <summary>
        /// The PPL wrapper owns both string vectors and releases them in DisposeCode.
        /// </summary>
        private unsafe std.rs* _vectoroftitles; // the strings
        private unsafe std.rs* _vectorofdescriptions; // the strings
        private int _numberofdeals;

        public int numberOfDeals{
              get { return this._numberofdeals; }
        }

        private unsafe sDealRecord* tdr;
 
        #region Destructors and finalization
        private unsafe void DisposeCode() {            
            // The pointers are not reset after deletion, so Dispose must run only once.
            if (_vectoroftitles!= null) {
                _vectoroftitles->Dispose();
                NativeRuntime.delete(_vectoroftitles);
            }
            if (_vectorofdescriptions != null) {
                _vectorofdescriptions->Dispose();
                NativeRuntime.delete(_vectorofdescriptions);
            }
        }
        #endregion
        #region IDisposable Members

        protected virtual void Dispose(System.Boolean disposing){
            // The native vectors are released only when disposing is true.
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
