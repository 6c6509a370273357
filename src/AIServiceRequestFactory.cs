/// <summary>
/// Creates the requests of a practice battle.
/// </summary>
internal sealed class AIServiceRequestFactory : ServiceRequestFactory
{
}
