namespace Simulation
{
    /// <summary>
    /// A part told whether its robot is hidden from the camera.
    /// </summary>
    internal interface IVisibilityTracker
    {
        bool isHidden { get; set; }
    }
}
