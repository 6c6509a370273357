/// <summary>
/// The player's extra button, latched: vfj tells whether it was pressed since vfk last cleared it.
/// Nothing in the robot's jobs presses it yet.
/// </summary>
internal sealed class awg
{
    private bool _pressed;

    public bool vfj()
    {
        return _pressed;
    }

    public void vfk()
    {
        _pressed = false;
    }
}
