/// <summary>
/// The players' movement in Normal, Ranked and Classic battles.
/// </summary>
internal sealed class PlayerMovementController
{
}
