/// <summary>
/// The robot shop's controller, as the community shop is handed it.
/// </summary>
internal sealed class RobotShopController
{
}
