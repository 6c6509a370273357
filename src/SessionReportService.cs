using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reports on lobby sessions: reads the lobby's time, rejects a session on a lobby of another game
/// version than the client's (Resources/Modify.txt), and reports a registration that outlived the
/// logout timeout.
/// </summary>
internal sealed class SessionReportService
{
    public static DateTime ParseServerTime(string serverTime)
    {
        return DateTime.Parse(serverTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public bool ShouldRejectSession(string serverId, int serverVersion)
    {
        TextAsset build = Resources.Load("Modify") as TextAsset;
        return build == null || build.text.Trim() != serverVersion.ToString(CultureInfo.InvariantCulture);
    }

    public void ReportLogoutTimeout(string connectionInfo, LobbyConnection connection, DateTime serverTime, string serverId, string reason)
    {
        ErrorReporter.Report(reason, connectionInfo + " on " + serverId + ", server time " + serverTime.ToString("o"), null, null);
    }
}
