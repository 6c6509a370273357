using System;
using Svelto.DataStructures;

/// <summary>
/// The battle's events.
/// </summary>
internal abstract class EventBus
{
    public abstract void AddHitListener(Action<int, int, FasterList<BuffEntity>> listener);

    public abstract void RemoveHitListener(Action<int, int, FasterList<BuffEntity>> listener);
}
