/// <summary>
/// Shows the players' name labels in an online battle.
/// </summary>
internal abstract class NetworkPlayerLabelUpdater : InjectableBehaviour
{
}
