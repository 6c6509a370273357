using PlayerIOClient;

/// <summary>
/// Reports a shop robot with the reporter's message; answers whether the report was recorded.
/// </summary>
internal sealed class ReportShopItemRequest : ShopRequestBase<ShopItemReport, bool>
{
    public ReportShopItemRequest() : base("ReportShopItem", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("ReportShopItem", parameter.itemId, parameter.message ?? string.Empty);
    }

    protected override bool Read(Message response)
    {
        return response.GetBoolean(0);
    }
}
