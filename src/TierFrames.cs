using System.Collections.Generic;

/// <summary>
/// The tier frames, lowest tier first.
/// </summary>
internal sealed class TierFrames
{
    public List<TierFrame> frames = new List<TierFrame>();
}
