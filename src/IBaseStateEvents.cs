/// <summary>
/// The events of the team bases' state.
/// </summary>
internal interface IBaseStateEvents : Svelto.ES.Legacy.IComponent
{
    void OnCaptureStarted(System.Action<int> listener);
    void OnCaptureStopped(System.Action<int> listener);
    void StopListenToCaptureStarted(System.Action<int> listener);
    void StopListenToCaptureStopped(System.Action<int> listener);
}
