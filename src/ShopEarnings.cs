/// <summary>
/// The earnings of the player's shop robots: how often they were rented and bought, and the
/// profit of each.
/// </summary>
internal sealed class ShopEarnings
{
    public uint rentCount;
    public uint rentProfit;
    public uint buyCount;
    public uint buyProfit;
}
