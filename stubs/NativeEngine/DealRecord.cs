// Stand-in for the native engine's deal record (sDealRecord, 268 bytes) and string vector
// (std.rs). The record keeps the fields the wrappers read at their byte offsets; the hands,
// auction, play and texts live in a managed DealData behind the handle at offset 88.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 268)]
public unsafe struct sDealRecord {
    [FieldOffset(0)] public int dealNumber;
    [FieldOffset(4)] public int boardNumber;
    [FieldOffset(8)] public int dealer;
    [FieldOffset(12)] public int vulnerability;
    [FieldOffset(52)] public int NumberOfTricks;
    [FieldOffset(56)] public int NumberOfPlaysToTrick;
    [FieldOffset(80)] public int criticalTrick;
    [FieldOffset(88)] public nint data;

    public void Dispose() { NativeRuntime.Release(ref data); }
}

namespace std {
    /// <summary>A vector of strings.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct rs {
        public nint items;

        public void Dispose() { NativeRuntime.Release(ref items); }
    }
}

internal static unsafe partial class NativeEngine {
    internal static sDealRecord* ConstructDealRecord(sDealRecord* r) {
        *r = default(sDealRecord);
        r->data = NativeRuntime.Pin(new DealData());
        return r;
    }

    /// <summary>Reads deal index (0-based) of a library file into the record.</summary>
    internal static bool LoadDealFromFile(sDealRecord* record, string path, int index, bool isPPL) {
        return false;
    }
}

/// <summary>What a deal record holds beyond its fixed fields.</summary>
internal class DealData {
    /// <summary>The seat (0..3 = N,E,S,W) holding each card; index suit * 13 + rank - 2.</summary>
    public int[] owner = new int[52];
    public List<int> calls = new List<int>();
    public List<int> plays = new List<int>();
    public string comment = "", title = "", description = "";
    public int contract, declarer, doubling, tricksTaken, score;
}
