/// <summary>
/// The game's events of a battle.
/// </summary>
internal interface IGameEventsSource
{
}
