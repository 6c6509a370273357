/// <summary>
/// A part that can be upgraded.
/// </summary>
internal interface IUpgradeable
{
}
