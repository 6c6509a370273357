using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// Reads the build-mode keys each frame and hands the editing input to every input component
/// that takes it: 1 and 2 pick the build and paint tools (while held), M toggles the mirror, the
/// left and right arrows move the mirror line, the left mouse button fires and Escape quits (once
/// a press).
/// </summary>
internal sealed class EditingInputEngine : IComponentEngine, ITickable
{
    private readonly List<EditingInputBase> _receivers = new List<EditingInputBase>();

    public Type[] AcceptedComponents()
    {
        return new[] { typeof(IInputComponent) };
    }

    public void Add(IComponent component)
    {
        if (component is EditingInputBase receiver && !_receivers.Contains(receiver))
        {
            _receivers.Add(receiver);
        }
    }

    public void Remove(IComponent component)
    {
        if (component is EditingInputBase receiver)
        {
            _receivers.Remove(receiver);
        }
    }

    public void Tick(float deltaSec)
    {
        var input = new InputEditingData();
        input[EditingInputAxis.CUBE_MANIPULATOR] = Input.GetKey(KeyCode.Alpha1) ? 1f : 0f;
        input[EditingInputAxis.PAINT_APPLICATOR] = Input.GetKey(KeyCode.Alpha2) ? 1f : 0f;
        input[EditingInputAxis.MIRROR_MODE] = Input.GetKeyDown(KeyCode.M) ? 1f : 0f;
        input[EditingInputAxis.MOVE_MIRROR_LINE] = (Input.GetKeyDown(KeyCode.RightArrow) ? 1f : 0f) - (Input.GetKeyDown(KeyCode.LeftArrow) ? 1f : 0f);
        input[EditingInputAxis.FIRE] = Input.GetKeyDown(KeyCode.Mouse0) ? 1f : 0f;
        input[EditingInputAxis.QUIT] = Input.GetKeyDown(KeyCode.Escape) ? 1f : 0f;
        foreach (EditingInputBase receiver in _receivers)
        {
            receiver.HandleEditingInput(input);
        }
    }
}
