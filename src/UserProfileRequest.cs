using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the signed-in player's profile: seven settings and the player group.
/// </summary>
internal sealed class UserProfileRequest : ServiceRequestBase, IAnswerOnComplete<UserProfileResponse>, IServiceRequest
{
    public UserProfileRequest() : base(ErrorCode2.VALIDATE_USER)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<UserProfileResponse> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("GetUserProfile");
    }

    protected override void HandleResponse(Message response)
    {
        var profile = new UserProfileResponse
        {
            Value1 = response.GetInt(0),
            Value2 = response.GetInt(1),
            Value3 = response.GetInt(2),
            Value4 = response.GetInt(3),
            Value5 = response.GetInt(4),
            Value6 = response.GetInt(5),
            Value7 = response.GetInt(6),
            PlayerGroup = response.GetInt(7)
        };
        onSuccess = () => ((IServiceAnswer<UserProfileResponse>)answer).succeed(profile);
    }
}
