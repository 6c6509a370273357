/*
 * Routes incoming Photon EventData by event code to multicast handlers, and fans out connect and
 * disconnect notifications to subscribers. Handlers are keyed by their GetCode value, and several
 * handlers on one code are combined into a single delegate. Close drops every code handler and
 * detaches from the session.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;

internal class PhotonEventRouter {
    protected ApiSession Peer;
    private System.Action _onConnected;
    private System.Action _onDisconnected;

    Dictionary<int, Action<EventData>> _handlers = new Dictionary<int, Action<EventData>>();
    public PhotonEventRouter(ApiSession peer) {
        Peer = peer;
    }

    /// <summary>
    /// Synchronized locks on the instance, so the four connect and disconnect subscription methods
    /// serialize with one another.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddConnectedHandler(System.Action handler) {
        _onConnected += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveConnectedHandler(System.Action handler) {
        _onConnected -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDisconnectedHandler(System.Action handler) {
        _onDisconnected += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDisconnectedHandler(System.Action handler) {
        _onDisconnected -= handler;
    }

    public bool IsConnected() {
        return Peer.IsConnected();
    }

    public void Close() {
        _handlers.Clear();
        Peer.RemoveListener(this);
    }

    public void Register(PhotonEventHandler handler) {
        // The byte cast keeps only the low 8 bits, so a code of 300 is stored under 44.
        // Registering the same handler twice makes it run twice.
        int eventType = (byte) handler.GetCode();
        if(!_handlers.ContainsKey(eventType)) {
            _handlers.Add(eventType, new Action<ExitGames.Client.Photon.EventData>(handler.OnGamePlayerEvent));
        } else {
            _handlers[eventType] += new Action<ExitGames.Client.Photon.EventData>(handler.OnGamePlayerEvent);
        }
    }

    public void Unregister(PhotonEventHandler handler) {
        int eventType = (byte) handler.GetCode();
        if(_handlers.ContainsKey(eventType)) {
            // A new delegate with the same target and method compares equal, so this removes the
            // one added in Register.
            _handlers[eventType] -= new Action<ExitGames.Client.Photon.EventData>(handler.OnGamePlayerEvent);
            // Removing the last handler removes the whole entry, so RaiseEvent does not call a null
            // delegate.
            if(_handlers[eventType] == null) {
                _handlers.Remove(eventType);
            }
        }
    }

    public void RaiseEvent(ExitGames.Client.Photon.EventData eventData) {
        if(_handlers.ContainsKey(eventData.Code)) {
            _handlers[eventData.Code](eventData);
        }
    }

    public void NotifyConnected() {
        // The local copy means a handler removed between the null check and the call cannot make
        // the call fail.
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
