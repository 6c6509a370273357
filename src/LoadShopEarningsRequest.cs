using PlayerIOClient;

/// <summary>
/// Loads the earnings of the player's shop robots not yet collected.
/// </summary>
internal sealed class LoadShopEarningsRequest : ShopRequestBase<object, ShopEarnings>
{
    public LoadShopEarningsRequest() : base("LoadShopEarnings", ErrorCode2.NEWROBOTSHOP_LOADSHOPEARNINGS)
    {
    }

    protected override ShopEarnings Read(Message response)
    {
        return ReadEarnings(response);
    }
}
