using System.Threading;

/// <summary>
/// Notes which thread is the main one, so log lines from other threads can be told apart.
/// </summary>
internal static class CustomLoggerThread
{
    public static int MainThreadId { get; private set; }

    public static void Init()
    {
        MainThreadId = Thread.CurrentThread.ManagedThreadId;
        Utility.Console.Log("Logger main thread " + MainThreadId);
    }
}
