/// <summary>
/// The battle score.
/// </summary>
internal interface IScoreService
{
}
