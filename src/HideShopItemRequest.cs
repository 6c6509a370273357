using PlayerIOClient;

/// <summary>
/// Hides a shop robot's feature, leaving it listed as any other (an admin's request); answers whether it was done.
/// </summary>
internal sealed class HideShopItemRequest : ShopRequestBase<uint, bool>
{
    public HideShopItemRequest() : base("HideShopItem", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override bool Read(Message response)
    {
        return response.GetBoolean(0);
    }
}
