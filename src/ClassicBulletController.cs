/// <summary>
/// The bullets of Classic battles.
/// </summary>
internal abstract class ClassicBulletController
{
}
