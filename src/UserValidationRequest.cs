using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Validates the signed-in user; the server answers with the quality levels it suggests.
/// </summary>
internal sealed class UserValidationRequest : ServiceRequestBase, IAnswerOnComplete<QualityConfigResponse>, IServiceRequest
{
    public UserValidationRequest() : base(ErrorCode2.VALIDATE_USER_REQUEST)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<QualityConfigResponse> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("ValidateUser");
    }

    protected override void HandleResponse(Message response)
    {
        var quality = new QualityConfigResponse { Value1 = response.GetInt(0), Value2 = response.GetInt(1) };
        onSuccess = () => ((IServiceAnswer<QualityConfigResponse>)answer).succeed(quality);
    }
}
