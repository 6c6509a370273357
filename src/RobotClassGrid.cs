using System.Collections.Generic;

/// <summary>
/// The robot classes as the shop's class filter lays them out: a row a weight, a column a role.
/// </summary>
internal static class RobotClassGrid
{
    public static readonly List<List<RobotClass>> Rows = new List<List<RobotClass>>
    {
        new List<RobotClass> { (RobotClass)0, (RobotClass)1 },
        new List<RobotClass> { (RobotClass)2, (RobotClass)3 },
    };
}
