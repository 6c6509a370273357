using System.Collections.Generic;

/// <summary>
/// Logs an error here and reports it to the error-report service.
/// </summary>
internal static class LoggerUtilities
{
    public static void LogErrorLocallyAndRemotely(string message, string additionalData, Dictionary<string, string> properties)
    {
        Utility.Console.LogError(message, additionalData ?? string.Empty);
        ErrorReporter.Report(message, additionalData, null, properties);
    }
}
