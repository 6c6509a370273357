namespace Simulation.Pit
{
    /// <summary>
    /// The graphical effect on the leader of a Pit battle.
    /// </summary>
    internal sealed class PitLeaderGraphicalEffect
    {
    }
}
