using System;
using System.Collections.Generic;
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

        public PPLWrapper(string path) : this(path, true) {
        }

        /// <summary>
        /// Lists the deals of a library file: their titles and descriptions. A missing file, or one
        /// that holds no full deal, has no deals.
        /// </summary>
        public unsafe PPLWrapper(string path, bool isPPL) {
            List<string> titles = new List<string>(), descriptions = new List<string>();
            NativeEngine.ReadDealTitles(path, titles, descriptions);
            _vectoroftitles = (std.rs*)NativeRuntime.@new((uint)sizeof(std.rs));
            _vectoroftitles->items = NativeRuntime.Pin(titles);
            _vectorofdescriptions = (std.rs*)NativeRuntime.@new((uint)sizeof(std.rs));
            _vectorofdescriptions->items = NativeRuntime.Pin(descriptions);
            _numberofdeals = titles.Count;
        }

        public unsafe string titleFor(int index) {
            return NativeRuntime.Unpin<List<string>>(_vectoroftitles->items)[index];
        }

        public unsafe string descriptionFor(int index) {
            return NativeRuntime.Unpin<List<string>>(_vectorofdescriptions->items)[index];
        }

        /// <summary>
        /// Removes deal index (0-based) from the file. The lists of this wrapper are not refreshed.
        /// </summary>
        public void deleteDeal(string path, int index) {
            NativeEngine.DeleteDealFromFile(path, index);
        }
 
        #region Destructors and finalization
        private unsafe void DisposeCode() {            
            // The pointers are reset after deletion, so a repeated Dispose does nothing.
            if (_vectoroftitles!= null) {
                _vectoroftitles->Dispose();
                NativeRuntime.delete(_vectoroftitles);
                _vectoroftitles = null;
            }
            if (_vectorofdescriptions != null) {
                _vectorofdescriptions->Dispose();
                NativeRuntime.delete(_vectorofdescriptions);
                _vectorofdescriptions = null;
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
