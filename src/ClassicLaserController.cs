/// <summary>
/// The lasers of Classic battles.
/// </summary>
internal sealed class ClassicLaserController
{
}
