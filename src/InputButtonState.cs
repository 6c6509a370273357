/// <summary>
/// The player's extra button, latched: WasPressed tells whether it was pressed since Clear last cleared it.
/// Nothing in the robot's jobs presses it yet.
/// </summary>
internal sealed class InputButtonState
{
    private bool _pressed;

    public bool WasPressed()
    {
        return _pressed;
    }

    public void Clear()
    {
        _pressed = false;
    }
}
