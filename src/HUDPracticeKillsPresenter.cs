/// <summary>
/// Shows the kills of a practice battle.
/// </summary>
internal sealed class HUDPracticeKillsPresenter
{
}
