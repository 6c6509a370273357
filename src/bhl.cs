using PlayerIOClient;

/// <summary>
/// Collects the earnings of the player's shop robots into the wallet; answers what was collected.
/// </summary>
internal sealed class bhl : ShopRequestBase<object, sn>
{
    public bhl() : base("ClaimShopEarnings", ErrorCode2.NEWROBOTSHOP_CLAIMSHOPEARNINGS)
    {
    }

    protected override sn Read(Message response)
    {
        return ReadEarnings(response);
    }
}
