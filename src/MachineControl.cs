using UnityEngine;

/// <summary>
/// A robot's own control: the movement input its player gives it. The local player's robot takes the input that
/// reaches it (its tracker handle passes it on), another player's robot the input its events carry.
/// </summary>
internal sealed class MachineControl : MonoBehaviour, IMachineControl
{
    public float horizontalAxis { get; private set; }

    public float forwardAxis { get; private set; }

    public bool moveUpwards { get; private set; }

    public bool moveDown { get; private set; }

    /// <summary>
    /// The axes, then the first (up) and second (down) movement buttons.
    /// </summary>
    public void SetInput(InputCharacterData input)
    {
        Set(input.data[0], input.data[1], input.data[2] != 0f, input.data[3] != 0f);
    }

    /// <summary>
    /// The bytes of another player's input event.
    /// </summary>
    public void SetInput(byte[] inputEvent)
    {
        PlayerInputMovement movement = new PlayerInputMessage(inputEvent).Movement;
        Set(movement.Horizontal, movement.Vertical, movement.FirstButton, movement.SecondButton);
    }

    private void Set(float horizontal, float forward, bool upwards, bool down)
    {
        horizontalAxis = horizontal;
        forwardAxis = forward;
        moveUpwards = upwards;
        moveDown = down;
    }
}
