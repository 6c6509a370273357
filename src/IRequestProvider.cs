/// <summary>
/// Provides the requests of a practice battle.
/// </summary>
internal interface IRequestProvider
{
}
