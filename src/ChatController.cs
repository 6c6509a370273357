/// <summary>
/// The chat of Normal, Ranked and Classic battles.
/// </summary>
internal abstract class ChatController : ChatControllerBase
{
}
