using PlayerIOClient;

/// <summary>
/// Takes one of the player's robots out of the shop, collecting its earnings; answers what was collected.
/// </summary>
internal sealed class RemoveShopSubmissionRequest : ShopRequestBase<uint, ShopEarnings>
{
    public RemoveShopSubmissionRequest() : base("RemoveShopSubmission", ErrorCode2.NEWROBOTSHOP_CLAIMSHOPEARNINGS)
    {
    }

    protected override ShopEarnings Read(Message response)
    {
        return ReadEarnings(response);
    }
}
