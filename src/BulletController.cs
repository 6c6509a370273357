/// <summary>
/// The bullets of Normal, Ranked and practice battles.
/// </summary>
internal abstract class BulletController
{
}
