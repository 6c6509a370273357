using PlayerIOClient;

/// <summary>
/// Loads the submission tiers, each as its cube limit, upload fee and markup (percentages).
/// </summary>
internal sealed class GetRobotSubmissionListRequest : ShopRequestBase<object, RobotSubmissionList>, IGetRobotSubmissionListRequest
{
    public GetRobotSubmissionListRequest() : base("LoadSubmissionTiers", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override RobotSubmissionList Read(Message response)
    {
        var tiers = new RobotSubmissionList();
        for (uint i = 0; i + 2 < response.Count; i += 3)
        {
            tiers.list.Add(new RobotSubmissionListEntry(response.GetUInt(i), response.GetUInt(i + 1), response.GetUInt(i + 2)));
        }
        return tiers;
    }
}
