using System;
using UnityEngine;

/// <summary>
/// The Steam sign-in panel. LinkWithSteam asks the sign-in service to link the Steam account to the
/// player's account: linked, refused, or failed.
/// </summary>
public sealed class SteamLogin : MonoBehaviour
{
    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void LinkWithSteam(string username, string password, Action onLinked, Action onRefused, Action<Exception> onError)
    {
        Utility.Console.Log("Linking Steam account " + Steamworks.SteamUser.GetSteamID());
        RoboAuthService.LinkSteam(username, password, Steamworks.SteamUser.GetSteamID(), onLinked, onRefused, onError);
    }
}
