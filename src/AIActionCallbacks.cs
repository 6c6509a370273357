/// <summary>
/// The intro before a practice round.
/// </summary>
internal sealed class AIActionCallbacks : ActionCallbacks
{
}
