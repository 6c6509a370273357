/// <summary>
/// The local player's input in Normal, Ranked and Classic battles.
/// </summary>
internal sealed class InputManager
{
}
