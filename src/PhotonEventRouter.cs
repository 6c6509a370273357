using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;

/// <summary>
/// Keeps one multicast delegate per event code; connect and disconnect handler changes are
/// synchronized on this instance.
/// </summary>
internal class PhotonEventRouter {
    protected ApiSession Peer;
    private System.Action _onConnected;
    private System.Action _onDisconnected;

    Dictionary<int, Action<EventData>> _handlers = new Dictionary<int, Action<EventData>>();
    public PhotonEventRouter(ApiSession a) {
        Peer = a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddConnectedHandler(System.Action a) {
        _onConnected += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveConnectedHandler(System.Action a) {
        _onConnected -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDisconnectedHandler(System.Action a) {
        _onDisconnected += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDisconnectedHandler(System.Action a) {
        _onDisconnected -= a;
    }

    public bool IsConnected() {
        return Peer.IsConnected();
    }

    public void Close() {
        _handlers.Clear();
        Peer.RemoveListener(this);
    }

    public void Register(PhotonEventHandler l) {
        // The code is cut to a byte so it matches the byte Code of incoming EventData.
        int eventType = (byte) l.GetCode();
        if(!_handlers.ContainsKey(eventType)) {
            _handlers.Add(eventType, new Action<ExitGames.Client.Photon.EventData>(l.OnGamePlayerEvent));
        } else {
            _handlers[eventType] += new Action<ExitGames.Client.Photon.EventData>(l.OnGamePlayerEvent);
        }
    }

    public void Unregister(PhotonEventHandler l) {
        int eventType = (byte) l.GetCode();
        if(_handlers.ContainsKey(eventType)) {
            _handlers[eventType] -= new Action<ExitGames.Client.Photon.EventData>(l.OnGamePlayerEvent);
            // Removing the last handler removes the whole entry, so RaiseEvent does not call a null
            // delegate.
            if(_handlers[eventType] == null) {
                _handlers.Remove(eventType);
            }
        }
    }

    /// <summary>
    /// Events with no registered handler are ignored.
    /// </summary>
    public void RaiseEvent(ExitGames.Client.Photon.EventData eventData) {
        if(_handlers.ContainsKey(eventData.Code)) {
            _handlers[eventData.Code](eventData);
        }
    }

    public void NotifyConnected() {
        System.Action onConnected = _onConnected;
        if(onConnected != null) {
            onConnected();
        }
    }

    public void NotifyDisconnected() {
        System.Action onDisconnected = _onDisconnected;
        if(onDisconnected != null) {
            onDisconnected();
        }
    }
}
