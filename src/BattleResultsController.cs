/// <summary>
/// The results of a Classic battle, and the player leaving it; it runs the two-team events each tick.
/// </summary>
internal sealed class BattleResultsController : OWRunTimeDataCollector
{
    public override void Tick(float dt)
    {
        base.Tick(dt);
        TwoTeamsModesEvents(dt);
    }
}
