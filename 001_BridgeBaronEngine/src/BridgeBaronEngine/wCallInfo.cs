/*
 * Carries one call's value, alert flag and convention id, plus an optional explanation object. The
 * explanation's text is exposed as Explanation, and the object is disposed along with this one.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class wCallInfo : IDisposable
    {
        private wMeaning _explanation;

        private int _call;

        private int _convention;

        private bool _alertable;

        public int ConventionID
        {
            get
            {
                return _convention;
            }
        }

        /// <summary>
        /// Returns null when no explanation object is set, as after either constructor.
        /// </summary>
        public string Explanation => _explanation?.strValue;

        public int Value => _call;

        public bool Alertable
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return _alertable;
            }
        }

        public wCallInfo() : base()
        {
            _explanation = null;
        }

        /// <summary>
        /// Sets only the call and the alert flag; the convention id stays 0 and the explanation
        /// stays null.
        /// </summary>
        public wCallInfo(int call, [MarshalAs(UnmanagedType.U1)] bool alertable) : base()
        {
            _call = call;
            _alertable = alertable;
        }

        private void ReleaseResources()
        {
            IDisposable explanation = _explanation;
            if (explanation != null)
            {
                explanation.Dispose();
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
