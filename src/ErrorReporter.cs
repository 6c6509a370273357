/// <summary>
/// Reports errors: a report is written to the log.
/// </summary>
internal static class ErrorReporter
{
    public static void Report(string title, string message, string stackTrace, object context)
    {
        Utility.Console.Log("Error report: " + title + " - " + message);
    }
}
