/// <summary>
/// The upgrades of the player's parts.
/// </summary>
internal interface IUpgradeService
{
}
