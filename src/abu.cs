using System.Collections.Generic;

/// <summary>
/// The tier frames, lowest tier first.
/// </summary>
internal sealed class abu
{
    public List<yg> lpy = new List<yg>();
}
