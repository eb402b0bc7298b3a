/*
 * Holds a guessed declarer, contract, doubling and trick count and exposes them read-only; its
 * Dispose pattern has nothing to release.
 */
using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    public class GuessedContract : IDisposable
    {
        private int m_declarer;

        private int m_contract;

        private int m_contractDoubling;

        private int m_tricks;

        public int Declarer => m_declarer;

        public int Contract => m_contract;

        public int Doubling => m_contractDoubling;

        public int Tricks => m_tricks;

        private void ReleaseResources()
        {
        }

        /// <summary>
        /// Both paths lead only to the empty ReleaseResources.
        /// </summary>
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
