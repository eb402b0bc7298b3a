/*
 * Reads and sets the stop and exit flags in a native thread communicator that this class neither
 * allocates nor frees. Byte 24 is the stop flag and byte 25 the exit flag, and a nonzero value
 * means set. Reset and copying out go through native calls.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class ThreadCommunicator : IDisposable
    {
        public unsafe CThreadCommunicator* tc;

        internal unsafe void GetCThreadCommunicator(CThreadCommunicator* ctc)
        {
            if (ctc == null)
            {
                throw new ArgumentNullException("ctc");
            }
            NativeEngine.CopyThreadCommunicator(ctc, tc);
        }

        public unsafe bool RequestedExit
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return *((byte*)tc + 25) != 0;
            }
        }

        public unsafe bool RequestedStop
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return *((byte*)tc + 24) != 0;
            }
        }

        /// <summary>
        /// The communicator belongs to whoever set tc, so nothing is freed here.
        /// </summary>
        private void ReleaseResources()
        {
        }

        public unsafe void Reset()
        {
            NativeEngine.ResetThreadCommunicator(tc);
        }

        public unsafe void RequestStop()
        {
            *((sbyte*)tc + 24) = 1;
        }

        public unsafe void RequestExit()
        {
            // Exit also sets the stop flag, so code that checks only RequestedStop halts on an
            // exit request as well.
            CThreadCommunicator* communicator = tc;
            *((sbyte*)communicator + 25) = 1;
            *((sbyte*)communicator + 24) = 1;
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
