/// <summary>
/// A weapon that shows a beam.
/// </summary>
internal interface BeamSource
{
}
