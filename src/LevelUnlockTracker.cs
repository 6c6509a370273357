using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;

internal sealed class LevelUnlockTracker : IInjectionAware, IWaitForFrameworkDestruction
{
    private uint _highestLevel;
    private Action<uint> _onLevelReached = new Action<uint>((_) => { });
    private UnlockRepository _unlocks;
    private IUnlockedItemsData _unlockedItems;

    public LevelUnlockTracker()
    {
    }

    void IInjectionAware.OnDependenciesInjected()
    {
        Unlocks.LoadLevels(delegate()
        {
            UnlockedItemsAccess.onUnlockedItemsLoaded += OnUnlockedItemsLoaded;
        });
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        UnlockedItemsAccess.onUnlockedItemsLoaded -= OnUnlockedItemsLoaded;
    }

    [Inject]
    public UnlockRepository Unlocks
    {
        private get
        {
            return _unlocks;
        }
        set
        {
            _unlocks = value;
        }
    }

    [Inject]
    public IUnlockedItemsData UnlockedItemsAccess
    {
        private get
        {
            return _unlockedItems;
        }
        set
        {
            _unlockedItems = value;
        }
    }

    public void AddLevelListener(Action<uint> listener)
    {
        if (_highestLevel > 0u)
        {
            listener(_highestLevel);
        }
        else
        {
            _onLevelReached += listener;
        }
    }

    public void RemoveLevelListener(Action<uint> listener)
    {
        _onLevelReached -= listener;
    }

    private void OnUnlockedItemsLoaded()
    {
        uint highestLevel = 0u;
        List<uint> itemIds = Unlocks.GetItemIds();

        for (int i = 0; i < itemIds.Count; i++)
        {
            uint itemId = itemIds[i];

            if (UnlockedItemsAccess.IsSpecialItemUnlocked(itemId))
            {
                uint level = Unlocks.GetUnlockLevel(itemId);

                if (level > highestLevel)
                {
                    highestLevel = level;
                }
            }
        }

        if (highestLevel <= 0u)
        {
            return;
        }

        _highestLevel = highestLevel;
        _onLevelReached(_highestLevel);
        _onLevelReached = new Action<uint>((_) => { });
    }
}
