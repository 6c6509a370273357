/// <summary>
/// The pause menu of Normal and Ranked battles, with the pause status it shares with the battle-
/// left observers.
/// </summary>
internal sealed class NormalIPauseMenuController : IPauseMenuController
{
    private readonly StatusObservable _pauseStatus;

    public NormalIPauseMenuController(StatusObservable pauseStatus)
    {
        _pauseStatus = pauseStatus;
    }
}
