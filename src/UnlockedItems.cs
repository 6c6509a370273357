using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The player's unlocked special items, loaded from the server once the context is up.
/// </summary>
internal sealed class UnlockedItems : IUnlockedItemsData, IWaitForFrameworkInitialization
{
    private HashSet<uint> _items = new HashSet<uint>();

    public event Action onUnlockedItemsLoaded = delegate { };

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RequestFactory.Create<LoadUnlockedItemsRequest>().SetAnswer(new ServiceAnswer<HashSet<uint>>(items =>
        {
            _items = items;
            onUnlockedItemsLoaded();
        })).Execute();
    }

    public bool IsSpecialItemUnlocked(uint itemId)
    {
        return _items.Contains(itemId);
    }
}
