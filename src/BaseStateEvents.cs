using System;
using ExitGames.Client.Photon;
using Simulation;

/// <summary>
/// The events of the team bases' state. The game server's spot events, heard through the match's
/// session until the battle ends, start the spot cooldown (parameter 1, seconds) and show the
/// spotted marker (parameter 2, seconds).
/// </summary>
internal sealed class BaseStateEvents : MatchEventHandler, IBaseStateEvents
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

    public override int GetCode()
    {
        return SpotEvent;
    }

    public override void OnGamePlayerEvent(EventData eventData)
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
