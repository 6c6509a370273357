/// <summary>
/// The player's level.
/// </summary>
internal interface IPlayerLevel
{
    uint GetPlayerLevel();
}
