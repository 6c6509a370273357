using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches the robots' headlights: the headlight key toggles them and each registered light is
/// told.
/// </summary>
internal sealed class LightController : Svelto.Ticker.ITickable
{
    public const KeyCode HeadlightKey = KeyCode.L;

    private readonly Dictionary<object, Action<bool>> _actions = new Dictionary<object, Action<bool>>();
    private bool _lightsOn;

    public void AddBooleanAction(object owner, Action<bool> action)
    {
        _actions[owner] = action;
    }

    public void RemoveBooleanAction(object owner, Action<bool> action)
    {
        _actions.Remove(owner);
    }

    public void Tick(float deltaSec)
    {
        if (Input.GetKeyDown(HeadlightKey))
        {
            _lightsOn = !_lightsOn;
            Utility.Console.Log("Headlights " + (_lightsOn ? "on" : "off"));
            foreach (Action<bool> action in new List<Action<bool>>(_actions.Values))
            {
                action(_lightsOn);
            }
        }
    }
}
