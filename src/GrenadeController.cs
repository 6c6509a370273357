/// <summary>
/// The grenades of Normal, Ranked and practice battles.
/// </summary>
internal abstract class GrenadeController
{
}
