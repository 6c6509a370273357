using System;

/// <summary>
/// Tells its listeners when a build-mode edit starts and ends, and whether one is under way.
/// </summary>
internal sealed class BuildModeEventSource
{
    private Action _onEditStarted = delegate { };
    private Action _onEditEnded = delegate { };
    private bool _editing;

    public void dgh(Action listener)
    {
        _onEditStarted += listener;
    }

    public void dgi(Action listener)
    {
        _onEditStarted -= listener;
    }

    public void dgj(Action listener)
    {
        _onEditEnded += listener;
    }

    public void dgk(Action listener)
    {
        _onEditEnded -= listener;
    }

    public bool dhb()
    {
        return _editing;
    }
}
