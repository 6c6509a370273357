/// <summary>
/// The result of a practice match.
/// </summary>
internal sealed class AIMatchResultController
{
}
