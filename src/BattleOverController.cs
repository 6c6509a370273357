/// <summary>
/// The end of a Normal or Ranked battle, and the player leaving it; it runs the two-team events each tick.
/// </summary>
internal sealed class BattleOverController : OWRunTimeDataCollector
{
    public override void Tick(float dt)
    {
        base.Tick(dt);
        TwoTeamsModesEvents(dt);
    }
}
