using System;

/// <summary>
/// Tells its listeners when the round ends, and whether it was won.
/// </summary>
internal interface IAttackStateEvents
{
    void OnRoundEnded(Action<bool> listener);

    void StopListenToRoundEnded(Action<bool> listener);
    void OnAttackStateChanged(Action<bool> listener);
    void StopListenToAttackStateChanged(Action<bool> listener);

    void RoundEnded(bool won);
}
