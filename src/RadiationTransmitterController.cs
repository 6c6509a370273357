/// <summary>
/// Transmits the radiation of the battle's zones.
/// </summary>
internal sealed class RadiationTransmitterController
{
}
