/*
 * Compares the client's build number, read from a text resource, with the minimum version a server
 * reports. Only when the client is new enough does it call back with the server version and the
 * test assignment. StartVersionCheck asks the connection manager for a router, registers one
 * handler for the three reply types, then sends the request; OnVersionCheck turns the reply type
 * into an outcome and releases the stored connection. Each failure shown is logged as a
 * CheckGameVersionException, and the approval callback is not invoked. Separately, Awake publishes
 * the instance and logs the client version one frame later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PlayerIOClient;

public sealed partial class CheckGameVersion : MonoBehaviour
{
    public string message = "Checking for updates...";
    /// <summary>
    /// Set in Awake. OnDestroy clears it only when it still refers to this object, so a newer
    /// instance stays reachable.
    /// </summary>
    internal static CheckGameVersion Instance;
    private ServerMessageRouter _pioConnection;
    private static Dictionary<string, int> PIOMSG_TO_ENUM;

    void Awake()
    {
        Instance = this;
        checkGameVersion();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    internal void StartVersionCheck(PlayerIOClient.Client _client, 
                                   Action<int, ABTesting.TestInfo> _onGameVersionApproved)
    {
        Utility.Console.Log("Checking for game version from HOME");

        ConnectionManager.GetInstance().RequestRouter ((_connection) =>
            {
                checkGameVersion (_connection, _onGameVersionApproved);
            }, (_exception, _reconnect) =>
            {
                checkGameVersionFailed(_exception);
            });
    }

    private void checkGameVersion(ServerMessageRouter _connection, Action<int, ABTesting.TestInfo> _onGameVersionApproved)
    {
        try
        {
            Utility.Console.Log("got the game data. now sending the Version Check Message.");
            PlayerIOClient.Message Msg = PlayerIOClient.Message.Create("CheckVersion");
            _pioConnection = _connection;
            // The handlers are registered before the request is sent, so the reply goes to
            // OnVersionCheck.
            _pioConnection.RegisterHandlers (new string[] { "CheckVersion", "FORCED_VERSION", "CLIENT_VERSION_FAIL" }, (_target, _recvMessage) =>
                {
                    OnVersionCheck(_target, _recvMessage, _onGameVersionApproved);
                });

            _pioConnection.SendMessage(Msg, (_exception) =>
                {
                    Utility.Console.LogError(StringDecoder.GetString(28886594));
                    Utility.Console.LogException(new CheckGameVersionException("Cannot send the game version check"));
                    // After a failed send the stored connection is dropped and the approval
                    // callback is never called.
                    _pioConnection = null;
                });
            
        }
        catch (Exception err)
        {
            Utility.Console.LogException(new CheckGameVersionException("Failed to join Version Check room", err));
        }
    }

    private void checkGameVersionFailed(Exception _exception)
    {
        Utility.Console.LogException(new CheckGameVersionException("Cant join the Version Check room", _exception));
    }

    private void OnVersionCheck(object sender, PlayerIOClient.Message m, Action<int, ABTesting.TestInfo> _onGameVersionApproved)
    {
        Utility.Console.Log("Got version check response from HOME");

        if (PIOMSG_TO_ENUM == null)
        {
            PIOMSG_TO_ENUM = new Dictionary<string, int>(3);
            PIOMSG_TO_ENUM.Add("CheckVersion", 0);
            PIOMSG_TO_ENUM.Add("FORCED_VERSION", 1);
            // Both refusal replies share outcome 1 and carry their reason as the first string.
            PIOMSG_TO_ENUM.Add("CLIENT_VERSION_FAIL", 1);
        }

        int serverError;

        // The null type is tested first because a Dictionary lookup throws on a null key;
        // unregistered types become -1 and are ignored.
        if (m.Type == null || PIOMSG_TO_ENUM.TryGetValue(m.Type, out serverError) == false)
            serverError = -1;

        switch (serverError)
        {
            case 0:/*Success*/
            
                // A success reply carries the required version in field 0, the active test name in
                // field 1 and the test group in field 2.
                int requiredVersion = m.GetInt(0);
                ABTesting.TestInfo testInfoParam = new ABTesting.TestInfo()
                {
                    ActiveTestName = m.GetString(1),
                    TestGroup = m.GetInt(2),
                };

                checkGameVersion(requiredVersion, (_serverVersion) =>
                    {
                        _onGameVersionApproved(_serverVersion, testInfoParam);
                    });
                break;    
            case 1:/*Failture*/
                string reason = m.GetString(0);
                Utility.Console.LogException(new CheckGameVersionException(reason));
                break;
            case -1:/*Unknown*/
                break;
        }

        // The connection reference is dropped after every reply, whatever its type.
        _pioConnection = null;
    }

    private void checkGameVersion(int _serverVersion, Action<int> _onGameVersionApproved)
    {
        bool checkResult = parseClientVersion(_serverVersion);
        if (checkResult == true)
        {
            if (_onGameVersionApproved != null)
                _onGameVersionApproved(_serverVersion);
        }
        else
        {
            Utility.Console.LogException(new CheckGameVersionException("Version Check Failed, Please close MiniVane game process."));
        }
    }

    private void checkGameVersion()
    {
        StartCoroutine(fetchVersionNumber());
    }

    private System.Collections.IEnumerator fetchVersionNumber()
    {
        // Waits one frame before loading the resource.
        yield return null;
        message = "Client version " + parseVersionFromTextAsset();
        Utility.Console.Log(message);
    }

    private bool parseClientVersion(int _serverVersion)
    {
        int clientVersion = parseVersionFromTextAsset();
        Utility.Console.LogError("PARSING the game data. Current Version: "+ clientVersion + " Server Version: " + _serverVersion);
        // The client must be at least the server's version: 120 passes against 118 or 120 but
        // fails against 121. A missing resource yields -1, which fails any non-negative
        // requirement.
        return (clientVersion >= _serverVersion);
    }

    private int parseVersionFromTextAsset()
    {
        TextAsset buildInformation = Resources.Load("Modify") as TextAsset;
        if (buildInformation != null)
        {
            string fileContent = buildInformation.text.Trim();
            // Trim removes surrounding whitespace such as a trailing newline; text that is not an
            // integer makes Convert.ToInt32 throw.
            return Convert.ToInt32(fileContent);
        }

        return -1;
    }
}

public class CheckGameVersionException : Exception
{
    /// <summary>
    /// Prefixed to every message, giving text such as "CheckGameVersionException!: Cannot send the
    /// game version check".
    /// </summary>
    public static string CODE_ERROR = "CheckGameVersionException!";

    public CheckGameVersionException(string message)
        : base(CODE_ERROR + ": " + message)
    {
        //empty
    }

    public CheckGameVersionException(string message, Exception innerException)
        : base(CODE_ERROR + ": " + message, innerException)
    {
        //empty
    }
}
