using System.Collections.Generic;

/// <summary>
/// The size prices of a robot submission, from the smallest size.
/// </summary>
internal sealed class CubePermissionList
{
    public List<BiggerThan> cubePermissions = new List<BiggerThan>();
}
