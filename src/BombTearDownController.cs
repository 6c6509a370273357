/// <summary>
/// Tears down the bombs at the end of a round.
/// </summary>
internal abstract class BombTearDownController
{
}
