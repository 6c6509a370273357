using System;

/// <summary>
/// Tells its listeners of the player's events.
/// </summary>
internal sealed class PlayerEventSource
{
    private Action<PlayerEventData> _onPlayerEvent = delegate { };

    public void tnk(Action<PlayerEventData> listener)
    {
        _onPlayerEvent += listener;
    }

    public void tnl(Action<PlayerEventData> listener)
    {
        _onPlayerEvent -= listener;
    }
}
