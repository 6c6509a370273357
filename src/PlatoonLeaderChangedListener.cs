/*
 * Handles the platoon-leader-changed social event. It reads the new leader's name from event
 * parameter 17, sets it on the cached platoon, and passes a Clone of that platoon to the
 * registered callback.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

sealed class PlatoonLeaderChangedListener : SingleArgumentHandlerBase<MachineData>, IFriendListHandler<MachineData>, IBuffsBase, INakedListener, IPlatoonLeaderChangedListener
{
    override public SocialServiceLayer.Photon.SocialEventCode GetEventCode()
    {
        return SocialServiceLayer.Photon.SocialEventCode.PlatoonLeaderChanged;
    }

    override protected void HandleEvent(EventData eventData)
    {
        string leaderName = (string)eventData.Parameters[17];
        FriendCache.platoon.SetLeader(leaderName);
        // Notify calls the callback directly, so RegisterCallback must run before any event
        // arrives.
        Notify((MachineData)FriendCache.platoon.Clone());
    }

    internal void RegisterCallback(Action<MachineData> callback)
    {
        SetCallback(callback);
    }
}
