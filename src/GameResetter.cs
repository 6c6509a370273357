using Svelto.IoC;

/// <summary>
/// Resets the game for a new round: the battle's result is cleared.
/// </summary>
internal sealed class GameResetter
{
    [Inject]
    public GameStateFlags BattleState { private get; set; }

    public void Reset()
    {
        BattleState.SetHasResult(false);
        Utility.Console.Log("Game reset");
    }
}
