using System;

/// <summary>
/// Tells its listeners when a build-mode edit starts and ends, and whether one is under way.
/// </summary>
internal sealed class BuildModeEventSource
{
    private Action _onEditStarted = delegate { };
    private Action _onEditEnded = delegate { };
    private bool _editing;

    public void AddEditStartedListener(Action listener)
    {
        _onEditStarted += listener;
    }

    public void RemoveEditStartedListener(Action listener)
    {
        _onEditStarted -= listener;
    }

    public void AddEditEndedListener(Action listener)
    {
        _onEditEnded += listener;
    }

    public void RemoveEditEndedListener(Action listener)
    {
        _onEditEnded -= listener;
    }

    public bool IsEditing()
    {
        return _editing;
    }
}
