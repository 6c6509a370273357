using System;

/// <summary>
/// Tells its listeners when the round ends, and whether it was won.
/// </summary>
internal interface IAttackStateEvents
{
    void ekw(Action<bool> listener);

    void ekx(Action<bool> listener);
    void OnAttackStateChanged(Action<bool> listener);
    void StopListenToAttackStateChanged(Action<bool> listener);

    void eky(bool won);
}
