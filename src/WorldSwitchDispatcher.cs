using System;

/// <summary>
/// Tells when the game switches between the garage and a battle.
/// </summary>
internal sealed class WorldSwitchDispatcher : IDispatchWorldSwitching
{
    public event Action<WorldSwitchMode> OnWorldJustSwitched;
}
