internal sealed class ChatConnectionManager : ServiceClientBase {
    private static ChatConnectionManager instance;

    private ChatConnectionManager() {
    }

    static ChatConnectionManager() {
    }
    /// <summary>
    /// Lazy singleton without locking, so it should be used from a single thread.
    /// </summary>
    public static ChatConnectionManager GetInstance() {
        if (ChatConnectionManager.instance == null) {
            ChatConnectionManager.instance = new ChatConnectionManager();
        }
        return ChatConnectionManager.instance;
    }

    /// <summary>
    /// Each entry point creates the client on first use from the shared connection.
    /// </summary>
    public void StartLogin(System.Action<LoginResult> onComplete, System.Action<System.Exception> onFailed) {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        this.client.Login(onComplete, onFailed);
    }

    public void StartSync(System.Action<PhotonEventRouter> onComplete, System.Action<System.Exception> onFailed) {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        this.client.Sync(onComplete, onFailed);
    }

    public ApiSession GetClient() {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        return this.client;
    }

    public void WhenClientReady(System.Action<ApiSession> onComplete) {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        // Invokes synchronously when already connected, otherwise defers the callback until the
        // client reports ready.
        if (this.client.IsConnected()) {
            onComplete(this.client);
        }
        else
        {
            this.client.AddReadyListener(delegate() {
                onComplete(this.client);
            });
        }
    }
}
