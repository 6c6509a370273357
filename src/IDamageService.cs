/// <summary>
/// Applies damage.
/// </summary>
internal interface IDamageService
{
    void tif(AttackRequest request);
}
