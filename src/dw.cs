using PlayerIOClient;

/// <summary>
/// Loads the tier frames: each tier's rating limit, lowest tier first.
/// </summary>
internal sealed class dw : ShopRequestBase<object, abu>
{
    public dw() : base("LoadTierFrames", ErrorCode2.LOAD_TIER_DATA)
    {
    }

    protected override abu Read(Message response)
    {
        var frames = new abu();
        for (uint i = 0; i < response.Count; i++)
        {
            frames.lpy.Add(new yg(response.GetUInt(i)));
        }
        return frames;
    }
}
