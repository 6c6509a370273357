using System;

/// <summary>
/// The player's unlocked items.
/// </summary>
internal interface IUnlockedItemsData
{
    event Action onUnlockedItemsLoaded;

    bool IsSpecialItemUnlocked(uint itemId);
}
