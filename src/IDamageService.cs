/// <summary>
/// Applies damage.
/// </summary>
internal interface IDamageService
{
    void ApplyDamage(AttackRequest request);
}
