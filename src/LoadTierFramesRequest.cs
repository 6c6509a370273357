using PlayerIOClient;

/// <summary>
/// Loads the tier frames: each tier's rating limit, lowest tier first.
/// </summary>
internal sealed class LoadTierFramesRequest : ShopRequestBase<object, TierFrames>
{
    public LoadTierFramesRequest() : base("LoadTierFrames", ErrorCode2.LOAD_TIER_DATA)
    {
    }

    protected override TierFrames Read(Message response)
    {
        var frames = new TierFrames();
        for (uint i = 0; i < response.Count; i++)
        {
            frames.frames.Add(new TierFrame(response.GetUInt(i)));
        }
        return frames;
    }
}
