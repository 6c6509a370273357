/// <summary>
/// The level's side of a spawn: PlayerSpawned tells it the local player has spawned.
/// </summary>
internal interface ILevelState
{
    void PlayerSpawned();
}
