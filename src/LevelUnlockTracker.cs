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

    public void AddLevelListener(Action<uint> a)
    {
        if (_highestLevel > 0u)
        {
            a(_highestLevel);
        }
        else
        {
            _onLevelReached += a;
        }
    }

    public void RemoveLevelListener(Action<uint> a)
    {
        _onLevelReached -= a;
    }

    private void OnUnlockedItemsLoaded()
    {
        uint a = 0u;
        List<uint> b = Unlocks.GetItemIds();

        for (int i = 0; i < b.Count; i++)
        {
            uint c = b[i];

            if (UnlockedItemsAccess.IsSpecialItemUnlocked(c))
            {
                uint level = Unlocks.GetUnlockLevel(c);

                if (level > a)
                {
                    a = level;
                }
            }
        }

        if (a <= 0u)
        {
            return;
        }

        _highestLevel = a;
        _onLevelReached(_highestLevel);
        _onLevelReached = new Action<uint>((_) => { });
    }
}
