using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// A community shop request sent as one PlayerIO message of its type, holding its parameter if it
/// takes one; the reply is read into the answer.
/// </summary>
internal abstract class ShopRequestBase<TParameter, TAnswer> : ServiceRequestBase, IServiceRequest<TParameter>, IAnswerOnComplete<TAnswer>
{
    private readonly string _type;
    protected TParameter parameter;

    protected ShopRequestBase(string type, ErrorCode2 errorCode) : base(errorCode)
    {
        _type = type;
    }

    public void Inject(TParameter dependency)
    {
        parameter = dependency;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<TAnswer> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        Message message = Message.Create(_type);
        if (parameter != null)
        {
            message.Add(parameter);
        }
        return message;
    }

    protected override void HandleResponse(Message response)
    {
        TAnswer result = Read(response);
        onSuccess = () => ((IServiceAnswer<TAnswer>)answer).succeed(result);
    }

    protected abstract TAnswer Read(Message response);

    protected static ShopEarnings ReadEarnings(Message response)
    {
        return new ShopEarnings { buyCount = response.GetUInt(0), rentCount = response.GetUInt(1), buyProfit = response.GetUInt(2), rentProfit = response.GetUInt(3) };
    }
}
