/// <summary>
/// The players of a Normal or Ranked battle.
/// </summary>
internal abstract class PlayerManager
{
}
