/// <summary>
/// The battle score.
/// </summary>
internal sealed class ScoreService : IScoreService
{
}
