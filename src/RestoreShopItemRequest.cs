using PlayerIOClient;

/// <summary>
/// Restores a shop robot's hidden feature (an admin's request); answers whether it was done.
/// </summary>
internal sealed class RestoreShopItemRequest : ShopRequestBase<uint, bool>
{
    public RestoreShopItemRequest() : base("RestoreShopItem", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override bool Read(Message response)
    {
        return response.GetBoolean(0);
    }
}
