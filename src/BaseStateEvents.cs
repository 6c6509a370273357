/// <summary>
/// The events of the team bases' state.
/// </summary>
internal sealed class BaseStateEvents : IBaseStateEvents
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
}
