/// <summary>
/// Observes the input commands of a Normal or Ranked battle.
/// </summary>
internal abstract class InputCommandEventObserver
{
}
