/// <summary>
/// Turns input into commands in Normal and Ranked battles.
/// </summary>
internal sealed class InputCommandEngine
{
}
