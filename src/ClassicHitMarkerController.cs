/// <summary>
/// The hit markers of Classic battles.
/// </summary>
internal sealed class ClassicHitMarkerController : HitMarkerController
{
}
