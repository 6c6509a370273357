/// <summary>
/// Applies damage to robots.
/// </summary>
internal abstract class DamageService
{
    public abstract void tif(AttackRequest request);
}
