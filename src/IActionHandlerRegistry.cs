/// <summary>
/// The handlers of the bots' actions.
/// </summary>
internal interface IActionHandlerRegistry
{
}
