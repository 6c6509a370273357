namespace Simulation.Hardware.Weapons
{
    /// <summary>
    /// The fire input of a bot's weapons.
    /// </summary>
    public sealed class AIInputWrapper
    {
        public float fire1 { get; set; }
    }
}
