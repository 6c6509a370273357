/// <summary>
/// A change to a player's buffs.
/// </summary>
internal sealed class BuffCommand
{
}
