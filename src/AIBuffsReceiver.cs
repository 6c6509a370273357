/// <summary>
/// Receives the players' buffs in a practice battle, as in an online one.
/// </summary>
internal sealed class AIBuffsReceiver : BuffsReceiver
{
}
