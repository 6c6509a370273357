using System;
using Simulation;

/// <summary>
/// The events of the team bases' state, and the spotting of robots: the local player's spot
/// cooldown and the marker shown while the local robot is spotted.
/// </summary>
internal interface IBaseStateEvents : Svelto.ES.Legacy.IComponent
{
    void OnCaptureStarted(System.Action<int> listener);
    void OnCaptureStopped(System.Action<int> listener);
    void StopListenToCaptureStarted(System.Action<int> listener);
    void StopListenToCaptureStopped(System.Action<int> listener);
    void AddStartCooldownListener(Action<float> listener);

    void RemoveStartCooldownListener(Action<float> listener);

    void SetSpottedMarkerView(SpottedMarkerView view);
}
