using System;
using PlayerIOClient;
using Svelto.Context;

/// <summary>
/// Whether the player may upload robots to the community shop, as the server tells it when the
/// context is up; unavailable until then.
/// </summary>
internal sealed class UploadStatusService : ServiceRequestBase, IWaitForFrameworkInitialization
{
    private Status _status = Status.Unavailable;

    public UploadStatusService() : base(ErrorCode2.GENERIC_FAIL)
    {
    }

    public Status GetStatus()
    {
        return _status;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Execute();
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadUploadStatus");
    }

    protected override void HandleResponse(Message response)
    {
        _status = (Status)Enum.Parse(typeof(Status), response.GetString(0));
    }

    public enum Status
    {
        Available,
        Unavailable,
        Blocked
    }
}
