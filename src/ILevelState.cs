/// <summary>
/// The level's side of a spawn: absn tells it the local player has spawned.
/// </summary>
internal interface ILevelState
{
    void absn();
}
