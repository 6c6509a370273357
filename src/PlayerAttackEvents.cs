/// <summary>
/// The attack events of Normal, Ranked and Classic battles.
/// </summary>
internal abstract class PlayerAttackEvents : IPlayerAttackEvents
{
}
