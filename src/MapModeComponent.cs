/*
 * Relays map mode switch requests to whoever subscribes to OnSwitch.
 */
using System;
using Svelto.ES.Legacy;

public class MapModeComponent : IInputModeComponent, IInputComponent, IComponent
{
    private MMode _currentMode;

    /// <summary>
    /// Starts with an empty delegate, so SwitchMode works with no subscribers.
    /// </summary>
    public event Action<MMode> OnSwitch = delegate { };

    public void SwitchMode(MMode newMode)
    {
        OnSwitch.Invoke(newMode);
    }
}
