using System.Collections.Generic;

/// <summary>
/// One page of community robots.
/// </summary>
internal sealed class bdq
{
    public List<nj> xmj = new List<nj>();
}
