/// <summary>
/// A community robot of a shop page.
/// </summary>
internal sealed class CommunityShopItem : ShopItemModel
{
    public TransactionOwner GetInfo()
    {
        return info;
    }

    public void SetBuyable(bool buyable)
    {
        isBuyable = buyable;
    }

    public void SetOwn(bool own)
    {
        isOwn = own;
    }
}
