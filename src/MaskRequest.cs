/// <summary>
/// Keeps the match's mask for the session.
/// </summary>
internal sealed class MaskRequest : SessionStorageRequest<uint>
{
    protected override void Store(uint value)
    {
        SessionStorage.mask = value;
    }
}
