using Svelto.IoC;

/// <summary>
/// The attack events of Normal, Ranked and Classic battles: a player killed, with its killer, as the
/// event bus tells of a machine destroyed.
/// </summary>
internal class PlayerAttackEvents : IPlayerAttackEvents
{
    [Inject]
    internal EventBus Events { private get; set; }

    public void OnPlayerKilled(System.Action<int, int> listener)
    {
        Events.AddMachineDestroyedListener(listener);
    }

    public void StopListenToPlayerKilled(System.Action<int, int> listener)
    {
        Events.RemoveMachineDestroyedListener(listener);
    }
}
