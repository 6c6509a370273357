using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Asks the server whether it is in maintenance, and with what message.
/// </summary>
internal sealed class MaintenanceModeRequest : ServiceRequestBase, IAnswerOnComplete<MaintenanceResponse>, IServiceRequest
{
    public MaintenanceModeRequest() : base(ErrorCode2.GET_MAINTENANCE)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<MaintenanceResponse> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("GetMaintenance");
    }

    protected override void HandleResponse(Message response)
    {
        var maintenance = new MaintenanceResponse(response.GetBoolean(0), response.GetString(1));
        onSuccess = () => ((IServiceAnswer<MaintenanceResponse>)answer).succeed(maintenance);
    }
}
