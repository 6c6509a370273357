using PlayerIOClient;

/// <summary>
/// Collects the earnings of the player's shop robots into the wallet; answers what was collected.
/// </summary>
internal sealed class ClaimShopEarningsRequest : ShopRequestBase<object, ShopEarnings>
{
    public ClaimShopEarningsRequest() : base("ClaimShopEarnings", ErrorCode2.NEWROBOTSHOP_CLAIMSHOPEARNINGS)
    {
    }

    protected override ShopEarnings Read(Message response)
    {
        return ReadEarnings(response);
    }
}
