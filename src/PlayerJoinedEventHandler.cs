using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The game server's event of another player joining the match: its actor id (parameter 1), slot
/// (2), spawn point (3) and name (4). Its robot is spawned there.
/// </summary>
internal sealed class PlayerJoinedEventHandler : MatchEventHandler
{
    public const byte Code = 43;

    [Inject]
    internal LocalPlayerSpawner Spawner { private get; set; }

    public override int GetCode()
    {
        return Code;
    }

    public override void OnGamePlayerEvent(EventData eventData)
    {
        float[] point = (float[])eventData.Parameters[3];
        Spawner.SpawnOther((int)eventData.Parameters[1], (int)eventData.Parameters[2], (string)eventData.Parameters[4], new Vector3(point[0], point[1], point[2]));
    }
}
