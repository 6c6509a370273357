using Svelto.Command;
using UnityEngine;

/// <summary>
/// Sends the stats of a practice battle.
/// </summary>
internal abstract class AIClientStatsSender : INetworkEventSender
{
    public abstract void DispatchCommand(NetworkEvents.NetworkEvent eventType, ICommand cmd);

    public abstract void DispatchCommand<T>(NetworkEvents.NetworkEvent eventType, ICommand cmd) where T : SerializableBase;

    public abstract void DispatchIntEvent(NetworkEvents.NetworkEvent eventType, int toPlayerID, SerializableBase cmd);

    public abstract void DispatchIntArrayEvent(NetworkEvents.NetworkEvent eventType, int[] playersArray, SerializableBase cmd);

    public abstract void DispatchEvent(NetworkEvents.NetworkEvent eventType, SerializableBase cmd);

    public abstract void DispatchIndexedEvent(NetworkEvents.NetworkEvent eventType, int toPlayerID, SerializableBase cmd);

    public abstract void SendPayload<T>(NetworkEvents.NetworkEvent eventType, T command, byte[] serialising);

    public abstract void SendPayloadToView<T>(NetworkEvents.NetworkEvent eventType, T command, byte[] serialising, NetworkViewID viewID);
}
