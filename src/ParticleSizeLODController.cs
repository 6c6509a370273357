/// <summary>
/// Scales particles with the distance from the camera.
/// </summary>
internal abstract class ParticleSizeLODController
{
}
