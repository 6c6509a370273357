/// <summary>
/// Keeps the match's extra payload for the session.
/// </summary>
internal sealed class PayloadBytesRequest : SessionStorageRequest<byte[]>
{
    protected override void Store(byte[] value)
    {
        SessionStorage.extraPayload = value;
    }
}
