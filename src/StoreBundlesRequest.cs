using System.Collections.Generic;

/// <summary>
/// Keeps the match's data bundles, by upper-cased name for the session.
/// </summary>
internal sealed class StoreBundlesRequest : SessionStorageRequest<Dictionary<string, DataBundle>>
{
    protected override void Store(Dictionary<string, DataBundle> value)
    {
        SessionStorage.bundles = value;
    }
}
