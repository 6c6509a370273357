/// <summary>
/// A community robot of a shop page.
/// </summary>
internal sealed class nj : ShopItemModel
{
    public TransactionOwner hda()
    {
        return info;
    }

    public void hdc(bool buyable)
    {
        isBuyable = buyable;
    }

    public void hde(bool own)
    {
        isOwn = own;
    }
}
