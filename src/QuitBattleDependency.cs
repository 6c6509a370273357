/// <summary>
/// What a quit from the battle says: whether the player left before the battle ended.
/// </summary>
internal sealed class QuitBattleDependency
{
    public bool LeftEarly;
}
