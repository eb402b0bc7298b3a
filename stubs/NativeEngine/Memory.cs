// Stand-in for the native bridge engine's runtime entry points (operator new/delete, free):
// plain blocks of unmanaged memory from Marshal.AllocHGlobal, zero-filled.
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class NativeEngine {
    internal static void* @new(uint size) {
        return NativeRuntime.@new(size);
    }

    internal static void delete(void* pointer) {
        NativeRuntime.delete(pointer);
    }
}

internal static unsafe class NativeRuntime {
    internal static void* @new(uint size) {
        IntPtr block = Marshal.AllocHGlobal((int)size);
        byte* p = (byte*)block;
        for (uint i = 0; i < size; i++) { p[i] = 0; }
        return p;
    }

    internal static void delete(void* pointer) {
        if (pointer != null) { Marshal.FreeHGlobal((IntPtr)pointer); }
    }

    internal static void free(void* pointer) {
        delete(pointer);
    }

    /// <summary>Keeps a managed object alive behind a native struct field.</summary>
    internal static nint Pin(object value) {
        return GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static T Unpin<T>(nint handle) where T : class {
        return handle == 0 ? null : (T)GCHandle.FromIntPtr(handle).Target;
    }

    internal static void Release(ref nint handle) {
        if (handle != 0) { GCHandle.FromIntPtr(handle).Free(); handle = 0; }
    }
}
