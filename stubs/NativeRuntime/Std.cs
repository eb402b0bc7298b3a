// Stand-in for the C++ standard library of the native engine (the std types the Module1 files
// use), in the x86 layout the code fixes: pointers in 32-bit slots, strings 24 bytes, vectors
// 12 bytes (begin, last, end), iterators 4 bytes; allocators, tags and exceptions hold nothing.
using System.Runtime.InteropServices;

namespace std {
    // std::string: inline buffer or heap pointer @0, size @16, capacity @20 (heap from 16 on).
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct bo {
        [FieldOffset(0)] public int ptr;
        [FieldOffset(16)] public int size;
        [FieldOffset(20)] public int cap;
    }

    // A string of two-byte characters: the same layout, heap from 8 characters on.
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct ca {
        [FieldOffset(0)] public int ptr;
        [FieldOffset(16)] public int size;
        [FieldOffset(20)] public int cap;
    }

    // String storage (_String_val): size @16, capacity @20.
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct dg { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct dk { }

    // Vectors: begin @0, last @4, end of capacity @8.
    [StructLayout(LayoutKind.Sequential)] public struct jd { public int first, last, end; }
    [StructLayout(LayoutKind.Sequential)] public struct lo { public int first, last, end; }
    [StructLayout(LayoutKind.Sequential)] public struct rq { public int first, last, end; }
    [StructLayout(LayoutKind.Sequential)] public struct rw { public int first, last, end; }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct hv { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct lp { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct lq { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ru { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct rv { }
    // Vector storage (_Vector_val), zeroed by its constructors.
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct lw { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct rx { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct sc { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct sh { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct sm { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct st { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct sx { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct tb { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct tg { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct tk { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct tp { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct tq { }

    // Iterators: the element address @0.
    [StructLayout(LayoutKind.Sequential)] public struct rl { public int at; }
    [StructLayout(LayoutKind.Sequential)] public struct rm { public int at; }
    [StructLayout(LayoutKind.Sequential)] public struct rn { public int at; }
    [StructLayout(LayoutKind.Sequential)] public struct ro { public int at; }
    [StructLayout(LayoutKind.Sequential)] public struct rp { public int at; }
    [StructLayout(LayoutKind.Sequential)] public struct _Iterator_base12 { public int proxy, next; }
    public struct _Iterator_base0 { }
    public struct _Container_base0 { }
    public struct _Nonscalar_ptr_iterator_tag { }
    public struct _Scalar_ptr_iterator_tag { }

    // Allocators and other empty helpers.
    public struct bn { }
    public struct df { }
    public struct dh { }
    public struct dn { }
    public struct lr { }
    public struct ls { }
    public struct lt { }
    public struct lx { }
    public struct mr { }
    public struct ry { }
    public struct rz { }
    public struct sd { }
    public struct se { }
    public struct si { }
    public struct sj { }
    public struct sn { }
    public struct so { }
    public struct sr { }
    public struct su { }

    // An element of an array freed by its vector-deleting destructor; @4 tells it is empty.
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct de { }

    // Error codes: the value @0, the category @4.
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct error_code { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct error_condition { }
    public struct error_category { }

    public struct exception { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct exception_ptr { }
    public struct logic_error { }
    public struct out_of_range { }
    public struct runtime_error { }
    public struct system_error { }
    public struct ios_base { public struct failure { } }

    // Streams: the ios part, a stream holding one @80, and the stream buffers.
    public struct cr { }
    [StructLayout(LayoutKind.Sequential, Size = 84)] public struct hu { }

    // streambuf: get area (eback, gptr, egptr) and put area (pbase, pptr, epptr), read only
    // through StreamBufferReadStart..ekm, so they are full-width pointers.
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    public unsafe struct ci {
        [FieldOffset(8)] public sbyte* gfirst;
        [FieldOffset(16)] public sbyte* gnext;
        [FieldOffset(24)] public sbyte* gend;
        [FieldOffset(32)] public sbyte* pfirst;
        [FieldOffset(40)] public sbyte* pnext;
        [FieldOffset(48)] public sbyte* pend;
    }

    // stringbuf: the streambuf, the high-water mark @56, the mode @60
    // (1 allocated, 2 constant, 4 no read, 16 at end).
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    public struct je {
        [FieldOffset(0)] public ci buf;
        [FieldOffset(56)] public int seekhigh;
        [FieldOffset(60)] public int mode;
    }
}
