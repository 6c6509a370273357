// Stand-in for the client of the game's sign-in service, which has no client library: it asks the sign-in service of stubs/Server (sign-in, the Steam account's sign-in, account move, Steam link, maintenance state), answered on a later frame.
using System;
using System.Collections.Generic;
using Server;

/// <summary>
/// The client of the game's sign-in service. Its answers arrive on a later frame, as over the
/// network.
/// </summary>
internal static class RoboAuthService
{
    public static void Authenticate(string username, string password, Action<Dictionary<string, object>> onSuccess, Action onUnknownUser, Action<Exception> onError)
    {
        Utility.Console.Log("Signing in " + username + " with the sign-in service");
        Dictionary<string, object> response;
        SignInResult result = GameServer.SignIn(username, password, out response);
        GameServer.Later(() =>
        {
            if (result == SignInResult.Ok)
            {
                onSuccess(response);
            }
            else if (result == SignInResult.UnknownUser)
            {
                onUnknownUser();
            }
            else
            {
                onError(new Exception(Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.LOGIN_FAIL_PASSWORD)));
            }
        });
    }

    public static void AuthenticateWithSteam(ulong steamId, Action<Dictionary<string, object>> onSuccess, Action onNoLinkedAccount)
    {
        Utility.Console.Log("Signing in Steam account " + steamId + " with the sign-in service");
        Dictionary<string, object> response = GameServer.SignInWithSteam(steamId);
        GameServer.Later(() =>
        {
            if (response != null)
            {
                onSuccess(response);
            }
            else
            {
                onNoLinkedAccount();
            }
        });
    }

    public static void Migrate(string userId, string passwordHash)
    {
        GameServer.Migrate(userId, passwordHash);
        Utility.Console.Log("Account " + userId + " moved to the sign-in service");
    }

    // Whether the servers are in maintenance, and the message to show then.
    public static void GetMaintenance(Action<bool, string> onAnswered)
    {
        bool active = (bool)GameServer.Store["maintenance"]["active"];
        string message = (string)GameServer.Store["maintenance"]["message"];
        GameServer.Later(() => onAnswered(active, message));
    }

    public static void LinkSteam(string username, string password, ulong steamId, Action onLinked, Action onRefused, Action<Exception> onError)
    {
        GameServer.Later(() =>
        {
            try
            {
                if (GameServer.LinkSteam(username, password, steamId))
                {
                    onLinked();
                }
                else
                {
                    onRefused();
                }
            }
            catch (Exception e)
            {
                onError(e);
            }
        });
    }
}
