using Svelto.IoC;

/// <summary>
/// The sequence that ends a won battle: the cursor is freed for the screens that follow.
/// </summary>
internal sealed class VictorySequence
{
    [Inject]
    public ICursorMode CursorMode { private get; set; }

    public void Execute()
    {
        CursorMode.PushFreeMode();
        Utility.Console.Log("Victory sequence: cursor " + CursorMode.currentMode);
    }
}
