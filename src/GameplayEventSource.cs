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

    public void slh(Action listener)
    {
        _onFirstCover += listener;
    }

    public void sli(Action listener)
    {
        _onFirstCover -= listener;
    }

    public void slj(Action listener)
    {
        _onSecondCover += listener;
    }

    public void slk(Action listener)
    {
        _onSecondCover -= listener;
    }

    public void sll(Action listener)
    {
        _onUncover += listener;
    }

    public void slm(Action listener)
    {
        _onUncover -= listener;
    }
}
