using System;
using System.Runtime.InteropServices;
namespace BridgeBaronEngine
{
    /// <summary>
    /// Owns a 68-byte native match object built in place. Fields are read at fixed byte offsets
    /// that must match the native CBridgeMatch layout.
    /// </summary>
    public class BridgeMatchWrapper : IDisposable
    {
        public unsafe CBridgeMatch* bm;

        public unsafe int NumberOfBoards
        {
            get
            {
                return *(int*)bm;
            }
            set
            {
                *(int*)bm = value;
            }
        }

        public unsafe int ScoringType
        {
            get
            {
                return *(int*)((byte*)bm + 28);
            }
            set
            {
                *(int*)((byte*)bm + 28) = value;
            }
        }

        public unsafe bool BatchReplay
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                // Reads a single byte, and any nonzero value counts as true.
                return *((byte*)bm + 24) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                *(bool*)((byte*)bm + 24) = value;
            }
        }

        /// <summary>
        /// Comes from a native call rather than from a field offset.
        /// </summary>
        public unsafe int NumberOfPlayers => NativeEngine.GetNumberOfPlayers(bm);

        /// <summary>
        /// Read-only. There is no setter for this field.
        /// </summary>
        public unsafe int ShortDealNumber => *(int*)((byte*)bm + 8);

        public unsafe BridgeMatchWrapper() : base()
        {
            // If construction throws, only the raw block is freed. If allocation fails, bm stays
            // null.
            CBridgeMatch* buffer = (CBridgeMatch*)NativeEngine.@new(68u);
            try
            {
                bm = buffer != null ? NativeEngine.ConstructBridgeMatch(buffer) : null;
            }
            catch (Exception)
            {
                NativeEngine.delete(buffer);
                throw;
            }
        }

        private unsafe void ReleaseResources()
        {
            // The null check covers a match that was never constructed. The destructor runs before
            // the memory is returned.
            CBridgeMatch* match = bm;
            if (match != null)
            {
                NativeEngine.DestroyBridgeMatch(match);
                NativeEngine.delete(match);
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
