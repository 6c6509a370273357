/// <summary>
/// The lasers of Normal and Ranked battles.
/// </summary>
internal abstract class LaserController
{
}
