/// <summary>
/// The server's answer to whether the player's first battle is still to come.
/// </summary>
internal sealed class FirstBattleResult
{
    public bool isFirstBattle;

    public FirstBattleResult SetIsFirstBattle(bool value)
    {
        isFirstBattle = value;
        return this;
    }
}
