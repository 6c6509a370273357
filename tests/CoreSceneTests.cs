using System.Threading;
using Xunit;

public class CoreSceneTests
{
    [Fact]
    public void CoreSceneRunsTheQueuedActionTurnsTheSpinnerAndFacesTheBillboard()
    {
        string output = SceneRun.Output("core");

        Assert.Contains("main-thread action ran in frame 1 on the main thread: True", output);
        Assert.Contains("t=1.00 Spinner yaw 30.0", output);
        Assert.Contains("t=2.00 Spinner yaw 60.0", output);
        // The billboard at (4, 0, 0) is turned to face away from the camera at (0, 2, -10).
        Assert.Contains("Billboard rotation (349.5, 21.8, 0.0) forward (0.4, 0.2, 0.9)", output);
    }

    [Fact]
    public void ActionsQueuedBeforeInitRunInOrderOnTheNextFrameOnly()
    {
        var ran = new System.Collections.Generic.List<int>();
        UnityEngine.EngineLoop.Load(MainThreadCaller.Init);
        var worker = new Thread(() =>
        {
            MainThreadCaller.Instance.PushAction(() => ran.Add(1));
            MainThreadCaller.Instance.PushAction(() => ran.Add(2));
        });
        worker.Start();
        worker.Join();
        Assert.Empty(ran);

        UnityEngine.EngineLoop.Frame();
        UnityEngine.EngineLoop.Frame();

        Assert.Equal(new[] { 1, 2 }, ran);
        UnityEngine.EngineLoop.Unload(true);
    }
}
