/// <summary>
/// The attack events of practice battles.
/// </summary>
internal abstract class AIPlayerAttackEvents : IPlayerAttackEvents
{
}
