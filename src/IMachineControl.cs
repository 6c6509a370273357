/// <summary>
/// A robot's movement input: the steering and drive axes, and whether up (jump) or down (crouch) is held.
/// </summary>
public interface IMachineControl
{
    float horizontalAxis { get; }

    float forwardAxis { get; }

    bool moveUpwards { get; }

    bool moveDown { get; }
}
