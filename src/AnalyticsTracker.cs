/// <summary>
/// Stand-in for the analytics service: the session, player group, first movement and match stats it would record are logged.
/// </summary>
internal static class AnalyticsTracker
{
    public static void Initialise(string build, string user)
    {
        Utility.Console.Log("Analytics session: build " + build + ", user " + user);
    }

    public static void TrackFirstMovement()
    {
        Utility.Console.Log("Analytics first movement");
    }

    public static void SetPlayerGroup(int group)
    {
        Utility.Console.Log("Analytics player group " + group);
    }

    public static void TrackMatchStats(string gameMode, int game, int score)
    {
        Utility.Console.Log("Analytics match stats: " + gameMode + " game " + game + ", score " + score);
    }

    public static void TrackMachineData(bool inPlatoon)
    {
        Utility.Console.Log("Analytics match entered, in a platoon: " + inPlatoon);
    }

    public static void ResetLabel()
    {
        Utility.Console.Log("Analytics label reset");
    }
}
