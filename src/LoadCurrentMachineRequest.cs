using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the model of the signed-in player's current robot; the answer is the model's bytes.
/// </summary>
internal class LoadCurrentMachineRequest : ServiceRequestBase, IAnswerOnComplete<byte[]>, IServiceRequest
{
    public LoadCurrentMachineRequest() : base(ErrorCode2.LOAD_MACHINE)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<byte[]> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadCurrentMachine");
    }

    protected override void HandleResponse(Message response)
    {
        byte[] model = response.GetByteArray(0);
        onSuccess = () => ((IServiceAnswer<byte[]>)answer).succeed(model);
    }
}
