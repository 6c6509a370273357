using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The special items unlocked by level, loaded from the server.
/// </summary>
internal class UnlockRepository
{
    private Dictionary<uint, uint> _levels = new Dictionary<uint, uint>();

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    public void LoadLevels(Action onLoaded)
    {
        RequestFactory.Create<LoadUnlockLevelsRequest>().SetAnswer(new ServiceAnswer<Dictionary<uint, uint>>(levels =>
        {
            _levels = levels;
            onLoaded();
        })).Execute();
    }

    public List<uint> GetItemIds()
    {
        return new List<uint>(_levels.Keys);
    }

    public uint GetUnlockLevel(uint itemId)
    {
        return _levels[itemId];
    }
}
