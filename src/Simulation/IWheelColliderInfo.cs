namespace Simulation
{
    /// <summary>
    /// A part that takes the robot's wheel entries, and is told when their wheel colliders exist.
    /// </summary>
    public interface IWheelColliderInfo
    {
        void SetWheelColliderInfo(WheelColliderData wheelColliderData);

        void WheelColliderActivated();
    }
}
