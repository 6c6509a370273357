/// <summary>
/// The player state a command applies: its primary and secondary state.
/// </summary>
internal sealed class PlayerStateDependency
{
    private readonly string _primary;
    private readonly string _secondary;

    public PlayerStateDependency(string primary, string secondary)
    {
        _primary = primary;
        _secondary = secondary;
    }

    public string GetPrimaryState()
    {
        return _primary;
    }

    public string GetSecondaryState()
    {
        return _secondary;
    }
}
