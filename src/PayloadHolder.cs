/*
 * Holds one Payload reference, replaced through AssignPayload and read back through GetPayload.
 */
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed partial class PayloadHolder
{
    private Payload payload;

    private void SetPayload(Payload value)
    {
        payload = value;
    }

    public Payload GetPayload()
    {
        return payload;
    }

    public void AssignPayload(Payload value)
    {
        SetPayload(value);
    }
}
