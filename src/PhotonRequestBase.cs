using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

/// <summary>
/// Base of the requests sent as Photon operations. Execute sends CreateOperationRequest through the
/// session of the service; a successful response goes to HandleResponse on a later frame, then
/// onSuccess runs if HandleResponse set it; a failed one goes to the answer's failed action. Before
/// signing in, every request fails as not connected.
/// </summary>
internal abstract class PhotonRequestBase
{
    private static readonly Dictionary<string, ApiSession> _sessions = new Dictionary<string, ApiSession>();

    private readonly string _service;
    private readonly string _failureTitle;

    protected object answer;
    protected Action onSuccess;

    protected PhotonRequestBase(ResponseCodes failure, int retries) : this("social", failure.ToString())
    {
    }

    protected PhotonRequestBase(string service, string failureTitle)
    {
        _service = service;
        _failureTitle = failureTitle;
    }

    protected abstract byte GetOperationCode();

    protected abstract OperationRequest CreateOperationRequest();

    protected abstract void HandleResponse(OperationResponse response);

    public virtual void Execute()
    {
        string userId = ConnectionManager.GetInstance().GetUserId();
        if (userId == null)
        {
            TaskRunner.Instance.Run(FailNotConnected(), true);
            return;
        }
        Session(_service, userId).SendOperation(CreateOperationRequest(), response =>
        {
            HandleResponse(response);
            if (onSuccess != null)
            {
                onSuccess();
            }
            Answered();
        }, error =>
        {
            Failed(error.Message);
            Answered();
        });
    }

    /// <summary>
    /// Runs after the answer has been handled.
    /// </summary>
    protected virtual void Answered()
    {
    }

    private IEnumerator FailNotConnected()
    {
        Failed(new NotConnectedException().Message);
        Answered();
        yield break;
    }

    private void Failed(string message)
    {
        Utility.Console.LogError(_failureTitle + ": " + message);
        ServiceRequestBase.TellFailed(answer, new ServiceBehaviour(_failureTitle, message));
    }

    /// <summary>
    /// The session of the service for the signed-in player, connected when first asked for, until it
    /// is disconnected.
    /// </summary>
    private static ApiSession Session(string service, string userId)
    {
        string key = service + " " + userId;
        ApiSession session;
        if (!_sessions.TryGetValue(key, out session))
        {
            session = new GamePhotonPeer(service);
            _sessions[key] = session;
            session.AddDisconnectedListener(() => _sessions.Remove(key));
            session.Login(result => Utility.Console.Log("Connected to the " + service + " service"), error => _sessions.Remove(key));
        }
        return session;
    }
}
