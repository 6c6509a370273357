/// <summary>
/// Generates the radiation of the battle's zones.
/// </summary>
internal abstract class RadiationGenerationController
{
}
