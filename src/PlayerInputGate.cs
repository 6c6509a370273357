/// <summary>
/// The gate the player's input passes: open unless something has closed it. Nothing in the
/// robot's jobs closes it yet.
/// </summary>
internal sealed class PlayerInputGate
{
    private int _closed;

    public bool IsOpen()
    {
        return _closed == 0;
    }
}
