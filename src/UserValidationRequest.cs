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
        var quality = new QualityConfigResponse { SuggestedLevel = response.GetInt(0), MinimumLevel = response.GetInt(1) };
        onSuccess = () => ((IServiceAnswer<QualityConfigResponse>)answer).succeed(quality);
    }
}
