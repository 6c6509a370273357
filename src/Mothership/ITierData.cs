using System;
using System.Collections.Generic;

namespace Mothership
{
    /// <summary>
    /// The robot tiers: ratings, costs, cube counts and names, one entry a tier.
    /// </summary>
    internal interface ITierData
    {
        void RegisterOnTierDataLoaded(Action<List<float>, List<uint>, List<uint>, List<string>> listener);
    }
}
