/*
 * Wraps a pointer to an unmanaged CVectorOfDigits, whose memory is released with
 * Marshal.FreeHGlobal, and forwards each query and arithmetic call to it. Add, Multiply and
 * DivideWithRemainder therefore change this instance in place. Dispose calls Destroy on the native
 * value, frees its memory and clears the pointer, so no other member should be used after Dispose.
 */
using std;
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0693
#pragma warning disable 0693
#pragma warning disable 1572
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0693
#pragma warning disable 0693
#pragma warning disable 1572

namespace BridgeBaronEngine {
    public partial class VectorOfDigits : IDisposable {

        private unsafe CVectorOfDigits* vec;

        public unsafe bool IsNonZero {
            get { return vec -> IsNonZero(); }
        }

        public unsafe bool IsValidBridgeDealNumber {
            get { return vec -> IsValidBridgeDealNumber(); }
        }

        /// <summary>
        /// Each read builds a new instance that the caller owns and must dispose, so changing it
        /// with Add leaves later reads of One at 1.
        /// </summary>
        public static VectorOfDigits One {
            get { return new VectorOfDigits(1); }
        }

        public static VectorOfDigits Zero {
            get { return new VectorOfDigits(0); }
        }

        public unsafe int LastFourDigits {
            get { return vec -> LastFourDigits(); }
        }
        
        internal unsafe void GetCVectorOfDigits (CVectorOfDigits* vod) {
            if (vod == null) {
                throw new ArgumentNullException("vod");
            }
            vec -> CopyCVectorOfDigitsTo(vod);
        }

        /// <summary>
        /// The pointer is read once, freed after Destroy, then set to null, so a second call finds
        /// null and does nothing.
        /// </summary>
        private unsafe void ReleaseResources () {
            CVectorOfDigits* v = vec;
            if (v != null) {
                v -> Destroy();
                Marshal.FreeHGlobal((IntPtr)v);
                vec = null;
            }
        }

        public unsafe void Add (int value) {
            vec -> InplaceAdd(value);
        }

        public unsafe void Multiply (int value) {
            vec -> InplaceMultiply(value);
        }

        /// <summary>
        /// The remainder comes back through the caller's pointer, which must point to writable int
        /// storage.
        /// </summary>
        public unsafe void DivideWithRemainder (int divisor, int* remainder) {
            vec -> DivideWithRemainder(divisor, remainder);
        }

        /// <summary>
        /// Only the disposing path releases the native memory.
        /// </summary>
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                ReleaseResources();
            }
        }

        public void Dispose () {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }


}
