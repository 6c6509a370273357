using System;

/// <summary>
/// The hit markers of practice battles.
/// </summary>
internal abstract class AIHitMarkerController : IBuffListener
{
    public abstract void AddListener(Action<int, bool> listener);

    public abstract void RemoveListener(Action<int, bool> listener);
}
