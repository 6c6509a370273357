namespace Mothership
{
    /// <summary>
    /// Whether the ranked mode can be chosen, or why it is locked: no megabot may enter it, and the
    /// robot's ranking must reach the mode's minimum.
    /// </summary>
    internal sealed class RankedAvailability : GameModeAvailability
    {
        public RankedAvailability() : base(GameModeType.Ranked)
        {
        }

        protected override GameModeAvailabilityState Evaluate(GarageSlotDependency robot)
        {
            return robot.hasMegaSeat ? GameModeAvailabilityState.MegabotNotAllowed : base.Evaluate(robot);
        }
    }
}
