/// <summary>
/// The buffs of one player.
/// </summary>
internal sealed class PlayerBuffsData
{
}
