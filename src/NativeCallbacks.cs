/*
 * Holds three function pointers, laid out in declaration order for native code and each marshalled
 * from a cdecl delegate; the delegates must stay referenced while native code may call them,
 * because a collected delegate leaves its pointer invalid.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal sealed class NativeCallbacks {
    [NonSerialized, MarshalAs(UnmanagedType.FunctionPtr)] public EventCallback onStart;
    [NonSerialized, MarshalAs(UnmanagedType.FunctionPtr)] public FreeCallback onEvent;
    [NonSerialized, MarshalAs(UnmanagedType.FunctionPtr)] public GetStateCallback onStop;
    public NativeCallbacks() {
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int GetStateCallback();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void EventCallback(IntPtr handle, [MarshalAs(UnmanagedType.I1)] bool flag, ulong value);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FreeCallback(IntPtr handle);
}
