using System.Diagnostics;

/// <summary>
/// Checks on the other programs of the machine.
/// </summary>
internal static class Native
{
    /// <summary>
    /// Whether a process of the given name runs.
    /// </summary>
    public static bool IsProcessRunning(string processName)
    {
        Process[] processes = Process.GetProcessesByName(processName);
        foreach (Process process in processes)
        {
            process.Dispose();
        }
        return processes.Length > 0;
    }
}
