using System;

/// <summary>
/// Tells its listeners of three gameplay events: two that cover the garage and one that uncovers
/// it.
/// </summary>
internal sealed class GameplayEventSource
{
    private Action _onFirstCover = delegate { };
    private Action _onSecondCover = delegate { };
    private Action _onUncover = delegate { };

    public void AddFirstCoverListener(Action listener)
    {
        _onFirstCover += listener;
    }

    public void RemoveFirstCoverListener(Action listener)
    {
        _onFirstCover -= listener;
    }

    public void AddSecondCoverListener(Action listener)
    {
        _onSecondCover += listener;
    }

    public void RemoveSecondCoverListener(Action listener)
    {
        _onSecondCover -= listener;
    }

    public void AddUncoverListener(Action listener)
    {
        _onUncover += listener;
    }

    public void RemoveUncoverListener(Action listener)
    {
        _onUncover -= listener;
    }
}
