using PlayerIOClient;

/// <summary>
/// Loads the earnings of the player's shop robots not yet collected.
/// </summary>
internal sealed class km : ShopRequestBase<object, sn>
{
    public km() : base("LoadShopEarnings", ErrorCode2.NEWROBOTSHOP_LOADSHOPEARNINGS)
    {
    }

    protected override sn Read(Message response)
    {
        return ReadEarnings(response);
    }
}
