/// <summary>
/// The gate the player's input passes (sjl): open unless something has closed it. Nothing in the
/// robot's jobs closes it yet.
/// </summary>
internal sealed class asg
{
    private int _closed;

    public bool sjl()
    {
        return _closed == 0;
    }
}
