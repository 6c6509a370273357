namespace Simulation
{
    /// <summary>
    /// The nano beam, a weapon cube that heals.
    /// </summary>
    internal abstract class NanoBeam : BaseWeapon
    {
    }
}
