/// <summary>
/// A tier's frame: the rating below which a robot is of this tier.
/// </summary>
internal sealed class TierFrame
{
    private readonly uint _ratingLimit;

    public TierFrame(uint ratingLimit)
    {
        _ratingLimit = ratingLimit;
    }

    public uint GetRatingLimit()
    {
        return _ratingLimit;
    }
}
