/// <summary>
/// Picks the shaders' level of detail.
/// </summary>
internal abstract class ShaderLODController
{
}
