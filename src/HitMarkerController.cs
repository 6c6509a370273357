using System;

/// <summary>
/// The hit markers of Normal and Ranked battles, and the listeners told of the local player's team
/// and whether the player spectates.
/// </summary>
internal class HitMarkerController : IBuffListener
{
    private Action<int, bool> _listeners = delegate { };

    public void AddListener(Action<int, bool> listener)
    {
        _listeners += listener;
    }

    public void RemoveListener(Action<int, bool> listener)
    {
        _listeners -= listener;
    }
}
