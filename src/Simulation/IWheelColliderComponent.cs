namespace Simulation
{
    /// <summary>
    /// A cube's wheel entries.
    /// </summary>
    public interface IWheelColliderComponent
    {
        WheelColliderData[] wheelData { get; }
    }
}
