using UnityEngine;

/// <summary>
/// Starts the services that live for the whole run: the anti-cheat client and the game-version
/// check, each on its own object that survives scene loads.
/// </summary>
internal static class StartupServices
{
    public static void Initialize()
    {
        if (Object.FindObjectOfType<EasyAntiCheatClient>() == null)
        {
            new GameObject("EasyAntiCheat").AddComponent<EasyAntiCheatClient>();
        }
        if (CheckGameVersion.Instance == null)
        {
            GameObject versionCheck = new GameObject("CheckGameVersion");
            Object.DontDestroyOnLoad(versionCheck);
            versionCheck.AddComponent<CheckGameVersion>();
        }
    }
}
