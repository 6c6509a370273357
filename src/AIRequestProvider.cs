/// <summary>
/// Provides the requests of a practice battle.
/// </summary>
internal abstract class AIRequestProvider : IRequestProvider
{
}
