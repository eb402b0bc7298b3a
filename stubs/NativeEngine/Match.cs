// Stand-in for the native engine's bridge match (CBridgeMatch) and tournament session
// (CTournamentSession) records, at the byte offsets and sizes the wrappers use.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 68)]
public unsafe struct CBridgeMatch {
    [FieldOffset(0)] public int NumberOfBoards;
    [FieldOffset(4)] public int storedPlayers;
    [FieldOffset(8)] public int ShortDealNumber;
    [FieldOffset(24)] public byte BatchReplay;
    [FieldOffset(28)] public int ScoringType;
    [FieldOffset(56)] public nint impl;
}

[StructLayout(LayoutKind.Explicit, Size = 148)]
public unsafe struct CTournamentSession {
    [FieldOffset(28)] public int ScoreType;
    [FieldOffset(32)] public int TablesCount;
    [FieldOffset(36)] public int BoardCount;
    [FieldOffset(84)] public int LastBoardPlayed;
    [FieldOffset(88)] public nint impl;
}

internal static unsafe partial class NativeEngine {
    internal static CBridgeMatch* ConstructBridgeMatch(CBridgeMatch* m) { *m = default(CBridgeMatch); return m; }
    internal static void DestroyBridgeMatch(CBridgeMatch* m) { NativeRuntime.Release(ref m->impl); }
    internal static int GetNumberOfPlayers(CBridgeMatch* m) { return m->storedPlayers; }
    internal static CTournamentSession* CopyTournamentSession(CTournamentSession* dst, CTournamentSession* src) { *dst = *src; dst->impl = 0; return dst; }
    internal static void DestroyTournamentSession(CTournamentSession* s) { NativeRuntime.Release(ref s->impl); }
}
