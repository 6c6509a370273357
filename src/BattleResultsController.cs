/// <summary>
/// The results of a Classic battle, and the player leaving it.
/// </summary>
internal sealed class BattleResultsController : OWRunTimeDataCollector
{
}
