using System;
using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// The intro before a round: a countdown of IntroSeconds on the battle's countdown ticker, started
/// with the framework. When it reaches zero the intro closes and its close subscribers are called,
/// once.
/// </summary>
internal class ActionCallbacks : IActionCallbacks, IWaitForFrameworkInitialization
{
    private const float IntroSeconds = 3f;

    private Action _onClose = delegate { };
    private bool _closed;

    [Inject] internal CountdownTicker Countdown { private get; set; }

    public void SubscribeOnClose(Action callback)
    {
        _onClose += callback;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Countdown.AddTickListener(OnCountdown);
        Countdown.SetTime(IntroSeconds);
        Countdown.Start();
        Utility.Console.Log("Intro: the round starts in " + IntroSeconds + " s");
    }

    private void OnCountdown(float secondsLeft)
    {
        if (_closed || secondsLeft > 0f)
        {
            return;
        }
        _closed = true;
        Countdown.RemoveTickListener(OnCountdown);
        Utility.Console.Log("Intro closed");
        _onClose();
    }
}
