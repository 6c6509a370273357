using PlayerIOClient;

/// <summary>
/// Takes one of the player's robots out of the shop, collecting its earnings; answers what was collected.
/// </summary>
internal sealed class np : ShopRequestBase<uint, sn>
{
    public np() : base("RemoveShopSubmission", ErrorCode2.NEWROBOTSHOP_CLAIMSHOPEARNINGS)
    {
    }

    protected override sn Read(Message response)
    {
        return ReadEarnings(response);
    }
}
