using System;

/// <summary>
/// The local player's state: a primary and a secondary state. Its listeners hear each change.
/// </summary>
internal sealed class PlayerStateService
{
    private Action _onChanged = delegate { };

    public string PrimaryState { get; private set; }

    public string SecondaryState { get; private set; }

    public void AddChangeListener(Action listener)
    {
        _onChanged += listener;
    }

    public void SetPrimaryState(string state)
    {
        PrimaryState = state;
        Utility.Console.Log("Player state: " + state);
        _onChanged();
    }

    public void SetSecondaryState(string state)
    {
        SecondaryState = state;
        Utility.Console.Log("Player secondary state: " + state);
        _onChanged();
    }
}
