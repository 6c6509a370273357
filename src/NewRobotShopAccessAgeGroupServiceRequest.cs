using PlayerIOClient;

/// <summary>
/// Loads the abuse notices about the player's shop robots that the player has not seen, a text
/// each; the server counts them as seen once sent.
/// </summary>
internal sealed class NewRobotShopAccessAgeGroupServiceRequest : ShopRequestBase<object, OnlyCompletedRobotShopOperationData>
{
    public NewRobotShopAccessAgeGroupServiceRequest() : base("LoadAbuseNotices", ErrorCode2.NEWROBOTSHOP_ABUSENOTIFICATION)
    {
    }

    protected override OnlyCompletedRobotShopOperationData Read(Message response)
    {
        var notices = new OnlyCompletedRobotShopOperationData();
        for (uint i = 0; i < response.Count; i++)
        {
            notices.abuseData.Add(new TimedMessage { Text = response.GetString(i) });
        }
        return notices;
    }
}
