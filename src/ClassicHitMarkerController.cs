using System;

/// <summary>
/// The hit markers of Classic battles.
/// </summary>
internal abstract class ClassicHitMarkerController : IBuffListener
{
    public abstract void AddListener(Action<int, bool> listener);

    public abstract void RemoveListener(Action<int, bool> listener);
}
