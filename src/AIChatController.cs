/// <summary>
/// The chat of practice battles.
/// </summary>
internal abstract class AIChatController : ChatControllerBase
{
}
