namespace Simulation.Pit
{
    /// <summary>
    /// The end of a Pit battle, and the player leaving it; it runs the two-team events each tick.
    /// </summary>
    internal sealed class PitBattleOverController : OWRunTimeDataCollector
    {
        public override void Tick(float dt)
        {
            base.Tick(dt);
            TwoTeamsModesEvents(dt);
        }
    }
}
