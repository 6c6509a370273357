/// <summary>
/// The upgrades of the player's parts.
/// </summary>
internal sealed class UpgradeService : IUpgradeService
{
}
