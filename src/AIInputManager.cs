/// <summary>
/// The local player's input in practice battles.
/// </summary>
internal sealed class AIInputManager
{
}
