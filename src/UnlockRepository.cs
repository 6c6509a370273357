using System;
using System.Collections.Generic;

/// <summary>
/// The items unlocked by level.
/// </summary>
internal abstract class UnlockRepository
{
    public abstract void ove(Action onLoaded);

    public abstract List<uint> ovc();

    public abstract uint ovg(uint itemId);
}
