using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// The base of the game's Photon connections. Operations go to the in-process server stand-in
/// under the connection's name and are answered on a later frame. Login runs the subclass's
/// OnInitialize, which connects by calling isw; Sync hands out an event router for the connection.
/// Once connected, the events the server sends the player on this connection reach OnEvent.
/// Subclasses supply the connection settings through the hooks; the in-process connection needs
/// none of them.
/// </summary>
internal abstract class ApiSession
{
    // Photon's operation code for authenticating a client.
    private const byte AuthenticateOperation = 230;

    private readonly string _connectionName;
    private readonly ConnectionProtocol _protocol;
    private readonly List<PhotonEventRouter> _routers = new List<PhotonEventRouter>();
    private Action<LoginResult> _onLoggedIn;
    private Action<Exception> _onLoginFailed;
    private Action _onReady;
    private Action _onConnected;
    private Action _onDisconnected;
    private Action _onConnectionError;
    private Action _onClosed;
    private bool _connected;
    private int _pending;

    protected ApiSession(string connectionName, ConnectionProtocol protocol)
    {
        _connectionName = connectionName;
        _protocol = protocol;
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
    /// Runs when Login starts and ends by calling isw, which connects.
    /// </summary>
    protected abstract void OnInitialize();

    /// <summary>
    /// Whether an operation sent is still waiting for its answer.
    /// </summary>
    protected bool iri
    {
        get { return _pending > 0; }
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
        return isg();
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

    protected bool isg()
    {
        return _connected;
    }

    protected void isc(Action listener)
    {
        AddConnectedListener(listener);
    }

    protected void isd(Action listener)
    {
        AddDisconnectedListener(listener);
    }

    protected void ise(Action listener)
    {
        _onConnectionError += listener;
    }

    protected void isf(Action listener)
    {
        _onClosed += listener;
    }

    /// <summary>
    /// Connects by authenticating the signed-in player with the server. Success runs the ready and
    /// connected listeners and answers Login; failure runs the connection-error listeners and
    /// Login's failure.
    /// </summary>
    protected void isw()
    {
        Send(new OperationRequest { OperationCode = AuthenticateOperation, Parameters = new Dictionary<byte, object>() }, () =>
        {
            _connected = true;
            Server.GameServer.Listen(_connectionName, ConnectionManager.GetInstance().GetUserId(), OnEvent);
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
        }, error =>
        {
            if (_onConnectionError != null)
            {
                _onConnectionError();
            }
            _onLoginFailed(error);
        });
    }

    /// <summary>
    /// Sends an operation; a failed answer goes to onError. Without a connection nothing is sent
    /// and onError receives a NotConnectedException.
    /// </summary>
    protected void isq(OperationRequest request, Action<Exception> onError, bool encrypt, int channelId)
    {
        if (!_connected)
        {
            Fail(onError, new NotConnectedException());
            return;
        }
        Send(request, null, onError);
    }

    private void Send(OperationRequest request, Action onAnswered, Action<Exception> onError)
    {
        string userId = ConnectionManager.GetInstance().GetUserId();
        if (userId == null)
        {
            Fail(onError, new NotConnectedException());
            return;
        }
        _pending++;
        OperationResponse response = Server.GameServer.HandleOperation(_connectionName, userId, request);
        Server.GameServer.Later(() =>
        {
            _pending--;
            if (response.ReturnCode != 0)
            {
                Fail(onError, new Exception(response.DebugMessage));
            }
            else if (onAnswered != null)
            {
                onAnswered();
            }
        });
    }

    private static void Fail(Action<Exception> onError, Exception error)
    {
        if (onError != null)
        {
            onError(error);
        }
    }
}
