/// <summary>
/// The events of a player leaving a Normal, Ranked or Classic battle.
/// </summary>
internal abstract class BattleLeftController : IGameEventsSource
{
}
