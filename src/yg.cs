/// <summary>
/// A tier's frame: the rating below which a robot is of this tier.
/// </summary>
internal sealed class yg
{
    private readonly uint _ratingLimit;

    public yg(uint ratingLimit)
    {
        _ratingLimit = ratingLimit;
    }

    public uint knj()
    {
        return _ratingLimit;
    }
}
