using PlayerIOClient;

/// <summary>
/// Reports a shop robot with the reporter's message; answers whether the report was recorded.
/// </summary>
internal sealed class aj : ShopRequestBase<apv, bool>
{
    public aj() : base("ReportShopItem", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("ReportShopItem", parameter.qvp, parameter.qvq ?? string.Empty);
    }

    protected override bool Read(Message response)
    {
        return response.GetBoolean(0);
    }
}
