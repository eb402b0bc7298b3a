/*
 * Holds a read-only meaning text that starts as an empty string and is not changed by the code
 * here. Disposing it has nothing to release.
 */
using System;
using System.Runtime.InteropServices;

namespace BridgeBaronEngine
{

    public class wMeaning : IDisposable
    {

        private string _strValue;

        public string strValue
        {
            get
            {
                return _strValue;
            }
        }

        public wMeaning() : base()
        {
            // Starting empty means strValue never returns null.
            _strValue = "";
        }

        private void ReleaseResources()
        {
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
