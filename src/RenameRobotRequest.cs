using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Gives the robot in the current bay a new name.
/// </summary>
internal sealed class RenameRobotRequest : ServiceRequestBase, IServiceRequest<string>, IAnswerOnComplete, IServiceRequest
{
    private string _robotName;

    public RenameRobotRequest() : base(ErrorCode2.SET_ROBOT_NAME)
    {
    }

    public void Inject(string robotName)
    {
        _robotName = robotName;
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("RenameRobot", _robotName);
    }

    protected override void HandleResponse(Message response)
    {
        onSuccess = () => ((IServiceAnswer)answer).succeed();
    }
}
