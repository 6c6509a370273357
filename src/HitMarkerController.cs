using System;

/// <summary>
/// The hit markers of Normal and Ranked battles.
/// </summary>
internal abstract class HitMarkerController : IBuffListener
{
    public abstract void AddListener(Action<int, bool> listener);

    public abstract void RemoveListener(Action<int, bool> listener);
}
