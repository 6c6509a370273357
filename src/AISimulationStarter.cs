using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Starts a practice round once the intro has closed. There is no game server: the local player
/// takes the first slot under its sign-in name, and its robot spawns at the practice map's spawn
/// point, the origin.
/// </summary>
internal sealed class AISimulationStarter
{
    // Twice the slot, as PlayerDamageCommand numbers the actors.
    private const int LocalPlayerId = 0;
    private const int LocalPlayerSlot = 0;

    private readonly IContainer _container;

    public AISimulationStarter(IContainer container)
    {
        _container = container;
    }

    public void Start()
    {
        Utility.Console.Log("Practice round started");
        _container.Build<LocalPlayerSpawner>().Spawn(LocalPlayerId, LocalPlayerSlot, ConnectionManager.GetInstance().GetUserId(), Vector3.zero);
    }
}
