/// <summary>
/// Observes the consequences of the battle's events.
/// </summary>
internal abstract class ConsequenceObservers
{
}
