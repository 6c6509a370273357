/// <summary>
/// The network types of a Normal or Ranked battle.
/// </summary>
internal sealed class NetworkTypeManager
{
}
