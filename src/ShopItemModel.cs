/// <summary>
/// A community robot as the shop shows it: its listing, its CPU and whether the player may buy it.
/// </summary>
internal class ShopItemModel
{
    public TransactionOwner info = new TransactionOwner();
    public uint cpu;
    public bool isBuyable;
    public bool isOwn;
}
