/// <summary>
/// The pause menu of Classic battles, with the pause status it shares with the battle-left
/// observers.
/// </summary>
internal sealed class ClassicIPauseMenuController : IPauseMenuController
{
    private readonly StatusObservable _pauseStatus;

    public ClassicIPauseMenuController(StatusObservable pauseStatus)
    {
        _pauseStatus = pauseStatus;
    }
}
