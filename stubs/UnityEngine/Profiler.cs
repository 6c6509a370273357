// Stand-in for the Unity engine's Profiler memory figures, read from the .NET runtime and the process, in bytes.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Profiler
    {
        public static long GetMonoHeapSize()
        {
            return GC.GetGCMemoryInfo().HeapSizeBytes;
        }

        public static long GetMonoUsedSize()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalAllocatedMemory()
        {
            return Process.GetCurrentProcess().PrivateMemorySize64;
        }

        public static long GetTotalReservedMemory()
        {
            return Process.GetCurrentProcess().VirtualMemorySize64;
        }
    }
}
