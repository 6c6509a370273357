using System;
using UnityEngine;

/// <summary>
/// The tracker's hold on one robot. It passes the input the robot is given to the robot's own
/// control and to the update listeners, with the share of the robot's cubes still in place, which
/// is its progress.
/// </summary>
internal sealed class MachineHandle
{
    private readonly GameObject _machine;
    private readonly int _id;
    private readonly int _cubes;
    private Action<MachineUpdateInfo, float> _onUpdated;

    public MachineHandle(GameObject machine, Action<MachineUpdateInfo, float> onUpdated, int id)
    {
        _machine = machine;
        _onUpdated = onUpdated;
        _id = id;
        _cubes = machine.GetComponentsInChildren<CubeInstance>(true).Length;
    }

    /// <summary>
    /// The share of the cubes the robot had when it was registered that are still active.
    /// </summary>
    public float GetProgress()
    {
        if (_cubes == 0)
        {
            return 1f;
        }
        int left = 0;
        foreach (CubeInstance cube in _machine.GetComponentsInChildren<CubeInstance>(true))
        {
            if (cube.gameObject.activeSelf)
            {
                left++;
            }
        }
        return left / (float)_cubes;
    }

    public void HandleInput(InputCharacterData input)
    {
        MachineControl control = _machine.GetComponent<MachineControl>();
        if (control != null)
        {
            control.SetInput(input);
        }
        if (_onUpdated != null)
        {
            _onUpdated(new MachineUpdateInfo(_id, _machine, input), GetProgress());
        }
    }

    /// <summary>
    /// Lets the robot go: nothing more is passed on.
    /// </summary>
    public void Release()
    {
        _onUpdated = null;
    }
}
