using System.Collections.Generic;
using PlayerIOClient;
using Svelto.Context;

/// <summary>
/// The depot's prices, loaded from the server when the context is up: for each cube type the
/// soft and the hard currency price; a soft price of uint.MaxValue marks a cube sold only for hard
/// currency. Every cube of the depot is unlocked, so the depot holds the same cubes whether locked
/// ones count or not.
/// </summary>
internal sealed class CubeDepot : ServiceRequestBase, ICubeDepotData, IWaitForFrameworkInitialization
{
    private readonly Dictionary<CubeTypeID, Balance> _prices = new Dictionary<CubeTypeID, Balance>();

    public CubeDepot() : base(ErrorCode2.LOAD_CATALOG)
    {
    }

    public bool IsCubeInDepot(CubeTypeID cubeType, bool includeLocked)
    {
        return _prices.ContainsKey(cubeType);
    }

    public Balance GetDepotData(CubeTypeID cubeType)
    {
        return _prices[cubeType];
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Execute();
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadCubeDepot");
    }

    protected override void HandleResponse(Message response)
    {
        for (uint i = 0; i + 2 < response.Count; i += 3)
        {
            _prices[(CubeTypeID)response.GetUInt(i)] = new Balance { softCurrency = response.GetUInt(i + 1), hardCurrency = response.GetUInt(i + 2) };
        }
    }
}
