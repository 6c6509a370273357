/// <summary>
/// The players present in the scene.
/// </summary>
internal abstract class PlayerSceneRegistry
{
}
