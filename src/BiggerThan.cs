/// <summary>
/// A size price: what a robot up to this size (its largest extent in cells) adds to its hard cost.
/// </summary>
internal sealed class BiggerThan
{
    private readonly int _bytes;
    private readonly uint _payment;

    public BiggerThan(int bytes, uint payment)
    {
        _bytes = bytes;
        _payment = payment;
    }

    public int GetBytes()
    {
        return _bytes;
    }

    public uint GetPayment()
    {
        return _payment;
    }
}
