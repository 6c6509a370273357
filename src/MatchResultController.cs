/// <summary>
/// The result of a Normal, Ranked or Classic match.
/// </summary>
internal sealed class MatchResultController
{
}
