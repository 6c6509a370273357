using System;

/// <summary>
/// The listeners of the round's end.
/// </summary>
internal sealed class AttackStateEvents : IAttackStateEvents
{
    private Action<bool> _onRoundEnded = delegate { };
    private Action<bool> _onAttackStateChanged = delegate { };

    public void ekw(Action<bool> listener)
    {
        _onRoundEnded += listener;
    }

    public void ekx(Action<bool> listener)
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

    public void eky(bool won)
    {
        _onRoundEnded(won);
    }
}
