// Stand-in for the native engine's types that only the Module1 files use (records, owners of
// blocks, enums), at the sizes their strides and offsets imply (x86: pointers in 32-bit slots).
using System.Runtime.InteropServices;

// Owners of one block, its address @0 (from AllocateMemory where they have a constructor).
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct dc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct io { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ip { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iq { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ir { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct it { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iu { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ix { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jc { }
[StructLayout(LayoutKind.Sequential)] public struct jg { public int block; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ji { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jj { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jk { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jq { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct js { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ju { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jx { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kb { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ki { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kj { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kk { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct kn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ko { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct lc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct le { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct lf { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct lk { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ll { }
// Owners of a block of 36 elements: address @0, count @4.
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jy { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jz { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ka { }
// Owners of an array freed by a vector-deleting destructor, and the element types.
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct dd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iz { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct jf { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct ky { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct la { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CDeal { }
public struct kz { }
public struct lb { }
public struct tHand { }
// A singly linked list (head @0, tail @4, count @8) and its node (value @0, next @4).
[StructLayout(LayoutKind.Sequential)] public struct li { public int head, tail, count; }
[StructLayout(LayoutKind.Sequential)] public struct mh { public int value, next; }
// An owned 20-byte block, and its owner.
[StructLayout(LayoutKind.Sequential)] public unsafe struct ks { public void* block; }
[StructLayout(LayoutKind.Sequential)] public unsafe struct tz { public ks* owned; }

[StructLayout(LayoutKind.Sequential, Size = 112)] public struct CMeaning { }
[StructLayout(LayoutKind.Sequential, Size = 84)] public struct sScreenElement { }
[StructLayout(LayoutKind.Sequential, Size = 52)] public struct sMatchPlayerInfo { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct sPairNumberAndScore { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct sLeadConvention { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct sPlayingLevel { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct sRange { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct sStopperRange { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct sBelowLineEntry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct sCriteriaListNode { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct sKeyAndCriteriaListPtr { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct CTestMarks { }

// The blocks of a CSetOfStatistics (15228 bytes): base 0, rubber 1048 (with the contract and
// result block at 1116), duplicate 2500, matchpoint 6276, base 8684, IMPs 9732 and 12480.
[StructLayout(LayoutKind.Sequential, Size = 1048)] public struct CScoreTypeSetOfStatistics { }
[StructLayout(LayoutKind.Sequential, Size = 1452)] public struct CRubberScoreTypeSetOfStatistics { }
[StructLayout(LayoutKind.Sequential, Size = 336)] public struct CContractAndResultSetOfStatistics { }
[StructLayout(LayoutKind.Sequential, Size = 3776)] public struct CDuplicateScoreTypeSetOfStatistics { }
[StructLayout(LayoutKind.Sequential, Size = 2408)] public struct CMatchpointScoreTypeSetOfStatistics { }
[StructLayout(LayoutKind.Sequential, Size = 2748)] public struct CAnyIMPScoreTypeSetOfStatistics { }

public enum ePlayer { }
public enum ePartnership { }
public enum eSuit { }
public enum eContractDoubling { }
public enum eLeadConventionType { }
public enum eMatchScoringType { }
