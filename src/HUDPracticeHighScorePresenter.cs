/// <summary>
/// Shows the high score of a practice battle.
/// </summary>
internal sealed class HUDPracticeHighScorePresenter
{
}
