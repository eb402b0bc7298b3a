// Stand-in for the native engine's expert-play record (sExpertPlay), set of statistics
// (CSetOfStatistics) and arbitrary-length digit vector (CVectorOfDigits).
using System;
using System.Runtime.InteropServices;

/// <summary>
/// These structs stand in for engine records. sExpertPlay and CSetOfStatistics are fixed-size
/// blocks that are zeroed and copied by value. CVectorOfDigits keeps a base-10 number in unmanaged
/// memory: Resize grows it when InplaceAdd or InplaceMultiply carry past the top digit, and Trim
/// drops leading zeros. CopyCVectorOfDigitsTo destroys the target's buffer before it copies the
/// digits in.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 380)]
public unsafe struct sExpertPlay {
    [FieldOffset(0)] public int currentPlayer;
}

[StructLayout(LayoutKind.Explicit, Size = 15228)]
public unsafe struct CSetOfStatistics {
    [FieldOffset(0)] public int first;

    public CSetOfStatistics* Construct() {
        fixed (CSetOfStatistics* self = &this) { *self = default(CSetOfStatistics); return self; }
    }

    public void Dispose() { }

    public void operator_LeftShift(CSetOfStatistics* src) { this = *src; }
}

/// <summary>A non-negative whole number of any length, as base-10 digits, least significant first.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct CVectorOfDigits {
    public int* digits;
    public int count;

    public void Initialize(int value) {
        count = 0;
        digits = null;
        Resize(1);
        digits[0] = 0;
        count = 1;
        InplaceAdd(value);
    }

    private void Resize(int length) {
        int* next = (int*)Marshal.AllocHGlobal(length * sizeof(int));
        for (int i = 0; i < length; i++) { next[i] = i < count ? digits[i] : 0; }
        if (digits != null) { Marshal.FreeHGlobal((IntPtr)digits); }
        digits = next;
        count = length;
    }

    private void Trim() {
        while (count > 1 && digits[count - 1] == 0) { count--; }
    }

    public bool IsNonZero() {
        for (int i = 0; i < count; i++) { if (digits[i] != 0) { return true; } }
        return false;
    }

    /// <summary>Deal numbers run from 1 to 52!/(13!^4), the number of different deals.</summary>
    public bool IsValidBridgeDealNumber() {
        const string deals = "53644737765488792839237440000";
        Trim();
        if (!IsNonZero() || count > deals.Length) { return false; }
        if (count < deals.Length) { return true; }
        for (int i = count - 1; i >= 0; i--) {
            int d = deals[deals.Length - 1 - i] - '0';
            if (digits[i] != d) { return digits[i] < d; }
        }
        return true;
    }

    public int LastFourDigits() {
        int value = 0;
        for (int i = Math.Min(count, 4) - 1; i >= 0; i--) { value = value * 10 + digits[i]; }
        return value;
    }

    public void CopyCVectorOfDigitsTo(CVectorOfDigits* dst) {
        dst->Destroy();
        dst->Resize(count);
        for (int i = 0; i < count; i++) { dst->digits[i] = digits[i]; }
    }

    public void Destroy() {
        if (digits != null) { Marshal.FreeHGlobal((IntPtr)digits); }
        digits = null;
        count = 0;
    }

    public void InplaceAdd(int value) {
        long carry = value;
        for (int i = 0; carry != 0; i++) {
            if (i == count) { Resize(count + 1); }
            carry += digits[i];
            digits[i] = (int)(carry % 10);
            carry /= 10;
        }
        Trim();
    }

    public void InplaceMultiply(int value) {
        long carry = 0;
        for (int i = 0; i < count || carry != 0; i++) {
            if (i == count) { Resize(count + 1); }
            carry += (long)digits[i] * value;
            digits[i] = (int)(carry % 10);
            carry /= 10;
        }
        Trim();
    }

    public void DivideWithRemainder(int divisor, int* remainder) {
        long rest = 0;
        for (int i = count - 1; i >= 0; i--) {
            rest = rest * 10 + digits[i];
            digits[i] = (int)(rest / divisor);
            rest %= divisor;
        }
        Trim();
        *remainder = (int)rest;
    }
}

internal static unsafe partial class NativeEngine {
    internal static sExpertPlay* ConstructExpertPlay(sExpertPlay* p) {
        *p = default(sExpertPlay);
        int* pairs = (int*)p;
        for (int offset = 12; offset < 380; offset += 8) { pairs[offset / 4] = 0; pairs[offset / 4 + 1] = 99; }
        return p;
    }

    internal static sExpertPlay* ConstructExpertPlay(sExpertPlay* dst, sExpertPlay* src) {
        *dst = *src;
        return dst;
    }
}
