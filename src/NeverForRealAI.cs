using Simulation.SinglePlayer;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// The bots of a practice battle. Once the framework starts it loads the bots' robot, then each bot
/// of the scene gets its own robot, built as the player's is and carried by the bot's body; the
/// robot joins the match as a player after the local one (index 1 on, actor id twice the index, as
/// PlayerDamageCommand maps them), so the player's weapons hit it, and the bot's fire input fires
/// its weapons.
/// </summary>
internal sealed class NeverForRealAI : IComponent, IWaitForFrameworkInitialization
{
    private const int FirstBotIndex = 1;

    [Inject] internal IServiceRequestFactory Requests { private get; set; }
    [Inject] internal MachineSpawner SpawnService { private get; set; }
    [Inject] internal LocalPlayerSpawner Spawner { private get; set; }
    [Inject] internal AIWeaponInputController Weapons { private get; set; }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Requests.Create<AIBotMachineRequest>().SetAnswer(new ServiceAnswer<byte[]>(Spawn)).Execute();
    }

    private void Spawn(byte[] model)
    {
        int index = FirstBotIndex;
        foreach (AIMind mind in Resources.FindObjectsOfTypeAll<AIMind>())
        {
            var machine = new MatchMachine { Model = new MachineModel(model), Id = index };
            MachineConnections spawned;
            SpawnService.Spawn(ref machine, mind.transform.position, mind.transform.rotation, out spawned);
            machine.GraphRecord = spawned.GraphRecord;
            SpawnedMachine built = machine.Spawned[0];
            var transforms = new FasterList<Transform>();
            transforms.Add(built.Root.transform);
            new RigidbodyStripper(transforms, built.Root);
            built.Root.transform.SetParent(mind.transform, true);
            int actorId = index * 2;
            Spawner.Join(machine, actorId, index, mind.name, false);
            Weapons.AddBot(index, mind.input, mind.weaponRaycast);
            Utility.Console.Log("Bot " + mind.name + " spawns its robot as player " + actorId + " at " + mind.transform.position);
            index++;
        }
    }
}
