using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Buys a new garage bay with the wallet's game currency; answers whether the wallet paid for it.
/// </summary>
internal sealed class BuyGarageSlotRequest : ServiceRequestBase, IAnswerOnComplete<bool>, IServiceRequest
{
    public BuyGarageSlotRequest() : base(ErrorCode2.BUY_GARAGE_SLOT)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("BuyGarageSlot");
    }

    protected override void HandleResponse(Message response)
    {
        bool bought = response.GetBoolean(0);
        onSuccess = () => ((IServiceAnswer<bool>)answer).succeed(bought);
    }
}
