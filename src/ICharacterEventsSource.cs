using System;

/// <summary>
/// Tells of the battle's entities as they are registered.
/// </summary>
internal interface ICharacterEventsSource
{
    void OnEntityRegistered(Action<IEntityEvent> listener);
    void StopListenToEntityRegistered(Action<IEntityEvent> listener);
}
