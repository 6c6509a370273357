using PlayerIOClient;

/// <summary>
/// Loads a shop robot by id: its model, then its colours (a palette index a cube).
/// </summary>
internal sealed class LoadShopRobotRequest : ShopRequestBase<uint, ByteBlobPair>
{
    public LoadShopRobotRequest() : base("LoadShopRobot", ErrorCode2.NEWROBOTSHOP_LOADITEMDATA)
    {
    }

    protected override ByteBlobPair Read(Message response)
    {
        return new ByteBlobPair { modelData = response.GetByteArray(0), colourData = response.GetByteArray(1) };
    }
}
