/// <summary>
/// Serializes the state of the patches.
/// </summary>
internal sealed class PatchStateSerializer
{
}
