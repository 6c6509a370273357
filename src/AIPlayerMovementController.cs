/// <summary>
/// The players' movement in practice battles.
/// </summary>
internal sealed class AIPlayerMovementController
{
}
