/// <summary>
/// Keeps the match's id for the session.
/// </summary>
internal sealed class IdentifierRequest : SessionStorageRequest<string>
{
    protected override void Store(string value)
    {
        SessionStorage.matchId = value;
    }
}
