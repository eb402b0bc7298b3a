using System.Runtime.InteropServices;

namespace BridgeBaronEngine {
    public partial class VectorOfDigits {
        /// <summary>A number of any length, starting at value.</summary>
        public unsafe VectorOfDigits (int value) {
            vec = (CVectorOfDigits*)Marshal.AllocHGlobal(sizeof(CVectorOfDigits));
            vec -> Initialize(value);
        }
    }
}
