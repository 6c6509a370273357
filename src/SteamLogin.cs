using System;
using UnityEngine;

/// <summary>
/// The Steam sign-in panel. Its sign-in button signs in with the account linked to the Steam
/// account and goes on as the form's sign-in does; with no linked account it falls back to the
/// form. LinkWithSteam asks the sign-in service to link the Steam account to the player's account:
/// linked, refused, or failed.
/// </summary>
public sealed class SteamLogin : MonoBehaviour
{
    public Login.Login login;

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void OnClickLoginButton()
    {
        login.PreAuthentication(() => RoboAuthService.AuthenticateWithSteam(Steamworks.SteamUser.GetSteamID(), login.ConnectToPlayerIOUsingBasic, () =>
        {
            Utility.Console.Log("No account linked to Steam account " + Steamworks.SteamUser.GetSteamID());
            login.ShowLoadingScreen(false);
            Show(false);
            login.Show(true);
        }));
    }

    public void LinkWithSteam(string username, string password, Action onLinked, Action onRefused, Action<Exception> onError)
    {
        Utility.Console.Log("Linking Steam account " + Steamworks.SteamUser.GetSteamID());
        RoboAuthService.LinkSteam(username, password, Steamworks.SteamUser.GetSteamID(), onLinked, onRefused, onError);
    }
}
