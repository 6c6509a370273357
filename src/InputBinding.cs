/// <summary>
/// The player's input bindings.
/// </summary>
internal sealed class InputBinding
{
}
