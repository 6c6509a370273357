using PlayerIOClient;

/// <summary>
/// Buys a community robot in the transaction's currency; the server puts it in a free bay.
/// Answers true once bought; a refusal (too little currency, no free bay) fails the request.
/// </summary>
internal sealed class BuyShopRobotRequest : ShopRequestBase<RobotShopTransaction, bool>
{
    public BuyShopRobotRequest() : base("BuyShopRobot", ErrorCode2.ROBOTSHOP_PURCHASE)
    {
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("BuyShopRobot", parameter.GetOwner().GetId(), parameter.GetTransactionType() == RobotShopTransactionType.GCPurchase);
    }

    protected override bool Read(Message response)
    {
        return response.GetBoolean(0);
    }
}
