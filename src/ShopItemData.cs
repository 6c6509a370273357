/// <summary>
/// A category of the GC shop, by the cost it goes up to.
/// </summary>
internal sealed class ShopItemData
{
    public uint cost;
}
