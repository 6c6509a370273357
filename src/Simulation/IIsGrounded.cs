namespace Simulation
{
    /// <summary>
    /// A part that knows whether it touches the ground.
    /// </summary>
    internal interface IIsGrounded
    {
        bool isGrounded { get; set; }
    }
}
