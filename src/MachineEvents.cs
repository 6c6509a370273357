using System;
using UnityEngine;

/// <summary>
/// Tells its listeners when a robot is registered for the match: its root object, what building
/// it found out, and whether it is the local player's.
/// </summary>
internal sealed class MachineEvents
{
    private Action<GameObject, MachineInfo, bool> _onRegistered;

    public void AddRegisteredListener(Action<GameObject, MachineInfo, bool> listener)
    {
        _onRegistered += listener;
    }

    public void RemoveRegisteredListener(Action<GameObject, MachineInfo, bool> listener)
    {
        _onRegistered -= listener;
    }

    public void Register(GameObject machine, MachineInfo info, bool isLocal)
    {
        if (_onRegistered != null)
        {
            _onRegistered(machine, info, isLocal);
        }
    }
}
