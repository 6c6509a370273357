namespace Mothership
{
    /// <summary>
    /// Whether the classic mode can be chosen, or why it is locked: a megabot needs the mode's
    /// megabot CPU, and the robot's ranking must reach the mode's minimum.
    /// </summary>
    internal sealed class ClassicAvailability : GameModeAvailability
    {
        public ClassicAvailability() : base(GameModeType.ClassicMode)
        {
        }

        // The robot's CPU is its cube count.
        protected override GameModeAvailabilityState Evaluate(GarageSlotDependency robot)
        {
            return robot.hasMegaSeat && robot.numberCubes < megabotMinCpu ? GameModeAvailabilityState.MegabotCpuTooLow : base.Evaluate(robot);
        }
    }
}
