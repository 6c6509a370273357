using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// Reads the player's keys and axes each frame into InputCharacterData and hands it to the
/// character input source, which passes it to every input receiver added beside it. The axes are
/// "Horizontal" and "Vertical" (or the keys D/A and W/S), then Space and LeftShift, the look
/// axes "Mouse X" and "Mouse Y", and the mouse buttons.
/// </summary>
internal sealed class CharacterInputEngine : IComponentEngine, ITickable
{
    private readonly List<MachineTrackerBase> _receivers = new List<MachineTrackerBase>();
    private IInputCharacterSource _source;

    public Type[] AcceptedComponents()
    {
        return new[] { typeof(IInputCharacterSource), typeof(MachineTrackerBase) };
    }

    public void Add(IComponent component)
    {
        if (component is IInputCharacterSource source)
        {
            if (_source != source)
            {
                _source = source;
                _receivers.ForEach(receiver => source.AddCharacterInputListener(receiver.HandleCharacterInput));
            }
        }
        else if (component is MachineTrackerBase receiver && !_receivers.Contains(receiver))
        {
            _receivers.Add(receiver);
            if (_source != null)
            {
                _source.AddCharacterInputListener(receiver.HandleCharacterInput);
            }
        }
    }

    public void Remove(IComponent component)
    {
        if (component == _source)
        {
            _source = null;
        }
        else if (component is MachineTrackerBase receiver && _receivers.Remove(receiver) && _source != null)
        {
            _source.RemoveCharacterInputListener(receiver.HandleCharacterInput);
        }
    }

    public void Tick(float deltaSec)
    {
        if (_source == null)
        {
            return;
        }
        var input = new InputCharacterData();
        input.data[0] = Axis("Horizontal", KeyCode.D, KeyCode.A);
        input.data[1] = Axis("Vertical", KeyCode.W, KeyCode.S);
        input.data[2] = Input.GetKey(KeyCode.Space) ? 1f : 0f;
        input.data[3] = Input.GetKey(KeyCode.LeftShift) ? 1f : 0f;
        input.data[4] = Input.GetAxis("Mouse X");
        input.data[5] = Input.GetAxis("Mouse Y");
        input.data[6] = Input.GetKey(KeyCode.Mouse0) ? 1f : 0f;
        input.data[7] = Input.GetKey(KeyCode.Mouse1) ? 1f : 0f;
        _source.HandleCharacterInput(input);
    }

    private static float Axis(string name, KeyCode positive, KeyCode negative)
    {
        float keys = (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
        return Mathf.Clamp(Input.GetAxis(name) + keys, -1f, 1f);
    }
}
