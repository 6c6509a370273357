/// <summary>
/// A robot's class, as the server numbers it.
/// </summary>
internal enum RobotClass
{
}
