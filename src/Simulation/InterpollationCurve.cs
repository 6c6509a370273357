namespace Simulation
{
    /// <summary>
    /// How a value falls from 1 at zero to 0 at its maximum.
    /// </summary>
    public enum InterpollationCurve
    {
        InverseSquare
    }
}
