using Svelto.Command;
using UnityEngine.SceneManagement;

/// <summary>
/// Hands over from the garage to the match: the game mode and the garage layout to come back to
/// are kept for the scenes to come, then the battle scene loads.
/// </summary>
internal sealed class EnterGameCommand : ICommand
{
    public const string BattleScene = "Battle";

    private readonly EnterGameInfo _info;

    public EnterGameCommand(EnterGameInfo info)
    {
        _info = info;
    }

    public void Execute()
    {
        GameModeProvider.SetGameModeType(_info.gameMode);
        GameModeProvider.SetScreenLayout(_info.layout);
        Utility.Console.Log("Entering the " + _info.gameMode + " match on " + _info.serverAddress + ", loading scene " + BattleScene);
        SceneManager.LoadScene(BattleScene);
    }
}
