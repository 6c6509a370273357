using UnityEngine;

/// <summary>
/// Once the login screen has gone, an exception that nothing else handles is shown to the player
/// through the error window.
/// </summary>
internal static class GenericErrorCatch
{
    private static bool _installed;

    public static void Init()
    {
        if (_installed)
        {
            return;
        }
        _installed = true;
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (type == LogType.Exception)
            {
                ErrorWindow.ShowErrorWindow(new GenericErrorData(Localizer<LocalizedKey>.GetInstance().GetTitle(ErrorCode2.GENERIC_FAIL), condition, "OK", null), stackTrace);
            }
        };
    }
}
