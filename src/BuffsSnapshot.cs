/// <summary>
/// The buff state at one moment.
/// </summary>
internal sealed class BuffsSnapshot
{
}
