namespace Simulation.Pit
{
    /// <summary>
    /// The weapons of Pit battles: the local player's weapons fire as in the other modes.
    /// </summary>
    internal sealed class PitBulletController : WeaponInputController
    {
    }
}
