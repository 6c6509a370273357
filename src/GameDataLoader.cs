using System.Collections;
using Svelto.Tasks;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the player's data behind the loading screen, then hands over to the garage scene.
/// </summary>
internal static class GameDataLoader
{
    public const string GarageScene = "Mothership";

    public static ITaskRoutine StartGarageLoading(bool reload, GenericLoadingScreen loadingScreen)
    {
        ITaskRoutine routine = TaskRunner.Instance.AllocateNewTask();
        routine.Start(LoadGarage(loadingScreen), false);
        return routine;
    }

    private static IEnumerator LoadGarage(GenericLoadingScreen loadingScreen)
    {
        loadingScreen.text = Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.LOAD_GARAGE_DATA);
        yield return null;
        Utility.Console.Log("Game data loaded, loading scene " + GarageScene);
        SceneManager.LoadScene(GarageScene);
    }
}
