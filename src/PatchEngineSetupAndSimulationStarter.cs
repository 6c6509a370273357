using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Starts an online round once the intro has closed: the local player joins the match's room on
/// the game server through the match's session; the answer gives its actor id, slot and spawn
/// point, then the component that sends the player's input to the game server is added to the
/// simulation, and the player's robot spawns.
/// </summary>
internal sealed class PatchEngineSetupAndSimulationStarter
{
    private const byte JoinOperation = 255;
    private const byte ActorParameter = 254;
    private const byte ModeParameter = 1;
    private const byte SlotParameter = 2;
    private const byte SpawnPointParameter = 3;
    private const byte NameParameter = 4;

    private readonly MainSimulation _simulation;
    private readonly IContainer _container;

    public PatchEngineSetupAndSimulationStarter(MainSimulation simulation, IContainer container, IMonoBehaviourFactory monoBehaviourFactory)
    {
        _simulation = simulation;
        _container = container;
    }

    public void Start()
    {
        GameModeType mode = GameModeProvider.GetGameModeType();
        var join = new OperationRequest
        {
            OperationCode = JoinOperation,
            Parameters = new Dictionary<byte, object> { { ModeParameter, mode.ToString() } }
        };
        _container.Build<ApiSession>().SendOperation(join, joined => Started(mode, joined), error => Utility.Console.LogError("The round did not start: " + error.Message));
    }

    private void Started(GameModeType mode, OperationResponse joined)
    {
        int playerId = (int)joined[ActorParameter];
        int slot = (int)joined[SlotParameter];
        float[] spawnPoint = (float[])joined[SpawnPointParameter];
        Utility.Console.Log("Round started: " + mode + ", player " + playerId + " in slot " + slot);

        _simulation.AddComponent(_container.Build<CharacterInputHandler>());
        _container.Build<LocalPlayerSpawner>().Spawn(playerId, slot, (string)joined[NameParameter], new Vector3(spawnPoint[0], spawnPoint[1], spawnPoint[2]));
    }
}
