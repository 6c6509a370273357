/// <summary>
/// The attack events of Normal, Ranked and Classic battles.
/// </summary>
internal abstract class PlayerAttackEvents : IPlayerAttackEvents
{
    public abstract void OnPlayerKilled(System.Action<int, int> listener);
    public abstract void StopListenToPlayerKilled(System.Action<int, int> listener);
}
