using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Makes a garage bay the current one.
/// </summary>
internal sealed class SelectGarageRequest : ServiceRequestBase, IServiceRequest<uint>, IAnswerOnComplete, IServiceRequest
{
    private uint _garageSlot;

    public SelectGarageRequest() : base(ErrorCode2.SET_CURRENT_ROBOT)
    {
    }

    public void Inject(uint garageSlot)
    {
        _garageSlot = garageSlot;
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("SelectGarage", _garageSlot);
    }

    protected override void HandleResponse(Message response)
    {
        onSuccess = () => ((IServiceAnswer)answer).succeed();
    }
}
