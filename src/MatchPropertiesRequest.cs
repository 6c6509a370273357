using System.Collections.Generic;

/// <summary>
/// Keeps the match's properties for the session.
/// </summary>
internal sealed class MatchPropertiesRequest : SessionStorageRequest<Dictionary<string, string>>
{
    protected override void Store(Dictionary<string, string> value)
    {
        SessionStorage.matchProperties = value;
    }
}
