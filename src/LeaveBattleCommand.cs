using Svelto.Command;
using UnityEngine.SceneManagement;

/// <summary>
/// Leaves the battle for the garage.
/// </summary>
internal sealed class LeaveBattleCommand : ICommand
{
    public void Execute()
    {
        Utility.Console.Log("Leaving the battle, loading scene " + GameDataLoader.GarageScene);
        SceneManager.LoadScene(GameDataLoader.GarageScene);
    }
}
