/// <summary>
/// The attack events of practice battles.
/// </summary>
internal abstract class AIPlayerAttackEvents : IPlayerAttackEvents
{
    public abstract void OnPlayerKilled(System.Action<int, int> listener);
    public abstract void StopListenToPlayerKilled(System.Action<int, int> listener);
}
