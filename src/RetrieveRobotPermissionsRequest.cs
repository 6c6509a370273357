using PlayerIOClient;

/// <summary>
/// Loads the size prices of a robot submission, each as the size it goes up to and its price.
/// </summary>
internal sealed class RetrieveRobotPermissionsRequest : ShopRequestBase<object, CubePermissionList>, IRetrieveRobotPermissionsRequest
{
    public RetrieveRobotPermissionsRequest() : base("LoadUploadSizePrices", ErrorCode2.GENERIC_FAIL)
    {
    }

    protected override CubePermissionList Read(Message response)
    {
        var prices = new CubePermissionList();
        for (uint i = 0; i + 1 < response.Count; i += 2)
        {
            prices.cubePermissions.Add(new BiggerThan((int)response.GetUInt(i), response.GetUInt(i + 1)));
        }
        return prices;
    }
}
