/// <summary>
/// A behaviour of the battle that the container builds and injects.
/// </summary>
internal abstract class InjectableBehaviour
{
}
