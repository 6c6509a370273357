using System;

/// <summary>
/// Tells when the game switches between the garage and a battle.
/// </summary>
internal interface IDispatchWorldSwitching
{
    event Action<WorldSwitchMode> OnWorldJustSwitched;
}
