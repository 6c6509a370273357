using System;
using ExitGames.Client.Photon;
using Simulation;
using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// The events of the team bases' state. The game server's spot events, heard through the match's
/// session until the battle ends, start the spot cooldown (parameter 1, seconds) and show the
/// spotted marker (parameter 2, seconds).
/// </summary>
internal sealed class BaseStateEvents : IBaseStateEvents, PhotonEventHandler, IInjectionAware, IWaitForFrameworkDestruction
{
    private System.Action<int> _onCaptureStarted = delegate { };
    private System.Action<int> _onCaptureStopped = delegate { };

    public void OnCaptureStarted(System.Action<int> listener)
    {
        _onCaptureStarted += listener;
    }

    public void OnCaptureStopped(System.Action<int> listener)
    {
        _onCaptureStopped += listener;
    }

    public void StopListenToCaptureStarted(System.Action<int> listener)
    {
        _onCaptureStarted -= listener;
    }

    public void StopListenToCaptureStopped(System.Action<int> listener)
    {
        _onCaptureStopped -= listener;
    }

    public const byte SpotEvent = 41;

    private Action<float> _onStartCooldown = delegate { };
    private SpottedMarkerView _marker;
    private PhotonEventRouter _router;

    [Inject]
    internal ApiSession MatchSession { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        MatchSession.RegisterWhenReady(this, router => _router = router);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        if (_router != null)
        {
            _router.Close();
        }
    }

    public void AddStartCooldownListener(Action<float> listener)
    {
        _onStartCooldown += listener;
    }

    public void RemoveStartCooldownListener(Action<float> listener)
    {
        _onStartCooldown -= listener;
    }

    public void SetSpottedMarkerView(SpottedMarkerView view)
    {
        _marker = view;
        _marker.Hide();
    }

    public int GetCode()
    {
        return SpotEvent;
    }

    public void OnGamePlayerEvent(EventData eventData)
    {
        float cooldown = (float)eventData.Parameters[1];
        float markerTime = (float)eventData.Parameters[2];
        Utility.Console.Log("Spotted: cooldown " + cooldown + " s, marker " + markerTime + " s");
        _onStartCooldown(cooldown);
        if (_marker != null)
        {
            _marker.Show(markerTime);
        }
    }
}
