/// <summary>
/// Shows the players' name labels in an online battle, as PlayerLabelUpdater does in practice.
/// </summary>
internal sealed class NetworkPlayerLabelUpdater : PlayerLabelUpdater
{
}
