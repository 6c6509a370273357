/// <summary>
/// The events of players attacking each other.
/// </summary>
internal interface IPlayerAttackEvents
{
}
