using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The cubes the player owns, by type, as the server counts them once the garage is up. No type
/// has a limit and no cubes are reserved.
/// </summary>
internal sealed class CubeInventory : ICubeInventory, IWaitForFrameworkInitialization
{
    private Dictionary<CubeTypeID, uint> _loaded = new Dictionary<CubeTypeID, uint>();
    private readonly Dictionary<CubeTypeID, uint> _counts = new Dictionary<CubeTypeID, uint>();
    private Action<CubeTypeID, uint> _onCountChanged = delegate { };
    private Action _onRefresh = delegate { };

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RequestFactory.Create<LoadCubeInventoryRequest>().SetAnswer(new ServiceAnswer<Dictionary<CubeTypeID, uint>>(counts =>
        {
            _loaded = counts;
            ResetAll();
        })).Execute();
    }

    public void SubscribeCountChanged(Action<CubeTypeID, uint> callBack)
    {
        _onCountChanged += callBack;
    }

    public void UnsubscribeCountChanged(Action<CubeTypeID, uint> callBack)
    {
        _onCountChanged -= callBack;
    }

    public void SubscribeRefresh(Action callback)
    {
        _onRefresh += callback;
    }

    public void UnsubscribeRefresh(Action callBack)
    {
        _onRefresh -= callBack;
    }

    public uint GetCount(CubeTypeID cubeTypeID)
    {
        uint count;
        return _counts.TryGetValue(cubeTypeID, out count) ? count : 0u;
    }

    public uint GetLimit(CubeTypeID cubeTypeID)
    {
        return uint.MaxValue;
    }

    public uint GetReserved(CubeTypeID cubeTypeID)
    {
        return 0u;
    }

    public bool IsOwned(CubeTypeID cubeTypeID)
    {
        return GetCount(cubeTypeID) > 0;
    }

    public void AddCubes(CubeTypeID cubeID, uint newCount)
    {
        SetCount(cubeID, GetCount(cubeID) + newCount);
    }

    // Never below none.
    public void RemoveCubes(CubeTypeID cubeID, uint newCount)
    {
        SetCount(cubeID, GetCount(cubeID) > newCount ? GetCount(cubeID) - newCount : 0u);
    }

    public void ClearCubeType(CubeTypeID cubeTypeID)
    {
        SetCount(cubeTypeID, 0u);
    }

    public void SetCount(CubeTypeID cubeTypeID, uint newCount)
    {
        _counts[cubeTypeID] = newCount;
        _onCountChanged(cubeTypeID, newCount);
    }

    // Back to the count the server gave.
    public void ResetCubeType(CubeTypeID cubeTypeID)
    {
        uint count;
        SetCount(cubeTypeID, _loaded.TryGetValue(cubeTypeID, out count) ? count : 0u);
    }

    public void ResetAll()
    {
        _counts.Clear();
        foreach (KeyValuePair<CubeTypeID, uint> entry in _loaded)
        {
            _counts[entry.Key] = entry.Value;
        }
        _onRefresh();
    }
}
