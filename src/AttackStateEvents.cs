using System;

/// <summary>
/// The listeners of the round's end.
/// </summary>
internal sealed class AttackStateEvents : IAttackStateEvents
{
    private Action<bool> _onRoundEnded = delegate { };
    private Action<bool> _onAttackStateChanged = delegate { };

    public void OnRoundEnded(Action<bool> listener)
    {
        _onRoundEnded += listener;
    }

    public void StopListenToRoundEnded(Action<bool> listener)
    {
        _onRoundEnded -= listener;
    }

    public void OnAttackStateChanged(Action<bool> listener)
    {
        _onAttackStateChanged += listener;
    }

    public void StopListenToAttackStateChanged(Action<bool> listener)
    {
        _onAttackStateChanged -= listener;
    }

    public void RoundEnded(bool won)
    {
        _onRoundEnded(won);
    }
}
