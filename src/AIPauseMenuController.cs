/// <summary>
/// The pause menu of practice battles.
/// </summary>
internal sealed class AIPauseMenuController : IPauseMenuController
{
}
