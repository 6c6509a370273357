using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// The base of the game's Photon connections: a Photon peer connected to the server named by the
/// connection's name, serviced each frame, whose answers arrive on a later frame. Login runs the
/// subclass's OnInitialize, which connects by calling Connect; Sync hands out an event router for the
/// connection. Once connected, the events the server sends the player on this connection reach
/// OnEvent. Subclasses supply the connection settings through the hooks.
/// </summary>
internal abstract class ApiSession : IPhotonPeerListener
{
    // Photon's operation code for authenticating a client and its user id parameter.
    private const byte AuthenticateOperation = 230;
    private const byte UserIdParameter = 225;

    private readonly string _connectionName;
    private readonly PhotonPeer _peer;
    private readonly Queue<KeyValuePair<Action<OperationResponse>, Action<Exception>>> _answers = new Queue<KeyValuePair<Action<OperationResponse>, Action<Exception>>>();
    private readonly List<PhotonEventRouter> _routers = new List<PhotonEventRouter>();
    private Action<LoginResult> _onLoggedIn;
    private Action<Exception> _onLoginFailed;
    private Action _onReady;
    private Action _onConnected;
    private Action _onDisconnected;
    private Action _onConnectionError;
    private Action _onClosed;
    private bool _connected;
    private bool _servicing;

    protected ApiSession(string connectionName, ConnectionProtocol protocol)
    {
        _connectionName = connectionName;
        _peer = new PhotonPeer(this, protocol);
    }

    protected abstract string ServerHost();

    protected abstract string AppId();

    protected abstract string AppVersion();

    protected abstract string Region();

    protected abstract int MaxQueuedOperations();

    protected abstract int MaxPendingRequests();

    protected abstract int DisconnectTimeoutMs();

    protected abstract int MaxMessageBatch();

    protected abstract int __n7f3cdbbefe028ab8d13ad192();

    protected abstract int InitialDelay();

    protected abstract byte ClientPriority();

    protected abstract byte DefaultPriority();

    protected abstract int ConnectTimeoutMs();

    protected abstract bool AutoReconnect();

    /// <summary>
    /// Runs when Login starts and ends by calling Connect.
    /// </summary>
    protected abstract void OnInitialize();

    /// <summary>
    /// Whether an operation sent is still waiting for its answer.
    /// </summary>
    protected bool HasPendingAnswers
    {
        get { return _answers.Count > 0; }
    }

    public void Login(Action<LoginResult> onLoggedIn, Action<Exception> onFailed)
    {
        _onLoggedIn = onLoggedIn;
        _onLoginFailed = onFailed;
        OnInitialize();
    }

    public void Sync(Action<PhotonEventRouter> onSynced, Action<Exception> onFailed)
    {
        if (!_connected)
        {
            onFailed(new NotConnectedException());
            return;
        }
        PhotonEventRouter router = new PhotonEventRouter(this);
        _routers.Add(router);
        onSynced(router);
    }

    /// <summary>
    /// Once the connection is made, registers the handler on an event router of its own, handed to
    /// onRegistered so that its owner can close it.
    /// </summary>
    public void RegisterWhenReady(PhotonEventHandler handler, Action<PhotonEventRouter> onRegistered)
    {
        AddReadyListener(() => Sync(router =>
        {
            router.Register(handler);
            onRegistered(router);
        }, error => Utility.Console.LogWarning(handler.GetType().Name + ": " + error.Message)));
    }

    public void RemoveListener(PhotonEventRouter router)
    {
        _routers.Remove(router);
    }

    /// <summary>
    /// Hands an event the server sent to every event router of this connection.
    /// </summary>
    public virtual void OnEvent(EventData eventData)
    {
        foreach (PhotonEventRouter router in _routers.ToArray())
        {
            router.RaiseEvent(eventData);
        }
    }

    public bool IsConnected()
    {
        return HasConnection();
    }

    public bool CanSendMessages()
    {
        return _connected;
    }

    public bool CanSendPrivateMessages()
    {
        return _connected;
    }

    /// <summary>
    /// Runs the listener once, when the connection is next made.
    /// </summary>
    public void AddReadyListener(Action listener)
    {
        _onReady += listener;
    }

    public void AddConnectedListener(Action listener)
    {
        _onConnected += listener;
    }

    public void RemoveConnectedListener(Action listener)
    {
        _onConnected -= listener;
    }

    public void AddDisconnectedListener(Action listener)
    {
        _onDisconnected += listener;
    }

    public void RemoveDisconnectedListener(Action listener)
    {
        _onDisconnected -= listener;
    }

    protected bool HasConnection()
    {
        return _connected;
    }

    protected void ListenForConnected(Action listener)
    {
        AddConnectedListener(listener);
    }

    protected void ListenForDisconnected(Action listener)
    {
        AddDisconnectedListener(listener);
    }

    protected void ListenForConnectionError(Action listener)
    {
        _onConnectionError += listener;
    }

    protected void ListenForClosed(Action listener)
    {
        _onClosed += listener;
    }

    /// <summary>
    /// Connects the peer and authenticates the signed-in player with the server. Success runs the
    /// ready and connected listeners and answers Login; failure runs the connection-error listeners
    /// and Login's failure.
    /// </summary>
    protected void Connect()
    {
        Action<Exception> failed = error =>
        {
            if (_onConnectionError != null)
            {
                _onConnectionError();
            }
            _onLoginFailed(error);
        };
        string userId = ConnectionManager.GetInstance().GetUserId();
        if (userId == null)
        {
            failed(new NotConnectedException());
            return;
        }
        if (_peer.Connect(_connectionName, AppId()))
        {
            // A new connection: nothing sent on the last one is answered.
            _answers.Clear();
        }
        if (!_servicing)
        {
            _servicing = true;
            TaskRunner.Instance.Run(ServiceEachFrame(), true);
        }
        Send(new OperationRequest { OperationCode = AuthenticateOperation, Parameters = new Dictionary<byte, object> { { UserIdParameter, userId } } }, response =>
        {
            _connected = true;
            Action ready = _onReady;
            _onReady = null;
            if (ready != null)
            {
                ready();
            }
            if (_onConnected != null)
            {
                _onConnected();
            }
            _onLoggedIn(new LoginResult());
        }, failed);
    }

    /// <summary>
    /// Sends an operation; a failed answer goes to onError. Without a connection nothing is sent
    /// and onError receives a NotConnectedException.
    /// </summary>
    protected void SendIfConnected(OperationRequest request, Action<Exception> onError, bool encrypt, int channelId)
    {
        if (!_connected)
        {
            Fail(onError, new NotConnectedException());
            return;
        }
        Send(request, null, onError, encrypt, channelId);
    }

    /// <summary>
    /// Sends an operation once Login has started to connect, ahead of the authentication's answer;
    /// the answer goes to onAnswered, a failed one to onError.
    /// </summary>
    public void SendOperation(OperationRequest request, Action<OperationResponse> onAnswered, Action<Exception> onError)
    {
        Send(request, onAnswered, onError);
    }

    /// <summary>
    /// Ends the connection: its routers get no more events.
    /// </summary>
    public void Disconnect()
    {
        _peer.Disconnect();
    }

    public void OnOperationResponse(OperationResponse response)
    {
        KeyValuePair<Action<OperationResponse>, Action<Exception>> answer = _answers.Dequeue();
        if (response.ReturnCode != 0)
        {
            Fail(answer.Value, new Exception(response.DebugMessage));
        }
        else if (answer.Key != null)
        {
            answer.Key(response);
        }
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        if (statusCode == StatusCode.Disconnect)
        {
            _connected = false;
            _servicing = false;
            _answers.Clear();
            if (_onDisconnected != null)
            {
                _onDisconnected();
            }
        }
    }

    private void Send(OperationRequest request, Action<OperationResponse> onAnswered, Action<Exception> onError, bool encrypt = false, int channelId = 0)
    {
        if (!_peer.OpCustom(request, true, (byte)channelId, encrypt))
        {
            Fail(onError, new NotConnectedException());
            return;
        }
        _answers.Enqueue(new KeyValuePair<Action<OperationResponse>, Action<Exception>>(onAnswered, onError));
    }

    private IEnumerator ServiceEachFrame()
    {
        while (_servicing)
        {
            _peer.Service();
            yield return null;
        }
    }

    private static void Fail(Action<Exception> onError, Exception error)
    {
        if (onError != null)
        {
            onError(error);
        }
    }
}
