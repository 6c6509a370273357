using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

namespace Mothership
{
    /// <summary>
    /// Hands each listener the tier table, as the tier data request loads it (from the server
    /// once, then from its cache).
    /// </summary>
    internal sealed class TierData : ITierData
    {
        [Inject]
        internal IServiceRequestFactory RequestFactory { private get; set; }

        public void RegisterOnTierDataLoaded(Action<List<float>, List<uint>, List<uint>, List<string>> listener)
        {
            LoadTierDataRequest request = RequestFactory.Create<LoadTierDataRequest>();
            request.SetAnswer(new ServiceAnswer<CubeDataSet>(data => listener(data.tierRatings, data.tierCosts, data.tierNumCubes, data.tierNames)));
            request.Execute();
        }
    }
}
