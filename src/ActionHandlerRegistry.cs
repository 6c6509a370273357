/// <summary>
/// The handlers of the bots' actions in a practice battle.
/// </summary>
internal abstract class ActionHandlerRegistry : IActionHandlerRegistry
{
}
