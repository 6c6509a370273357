// Stand-in for the Unity engine's SystemInfo: what the machine running the host reports.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }
    }
}
