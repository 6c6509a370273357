/// <summary>
/// The end of a Normal or Ranked battle, and the player leaving it.
/// </summary>
internal sealed class BattleOverController : OWRunTimeDataCollector
{
}
