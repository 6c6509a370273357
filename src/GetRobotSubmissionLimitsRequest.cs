using PlayerIOClient;

/// <summary>
/// Loads how many robots the player has in the community shop, then how many it may have.
/// </summary>
internal sealed class GetRobotSubmissionLimitsRequest : ShopRequestBase<object, RobotSubmissionLimits>, IGetRobotSubmissionLimitsRequest
{
    public GetRobotSubmissionLimitsRequest() : base("LoadSubmissionLimits", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override RobotSubmissionLimits Read(Message response)
    {
        return new RobotSubmissionLimits { submittedCount = response.GetUInt(0), maximumCount = response.GetUInt(1) };
    }
}
