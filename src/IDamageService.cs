/// <summary>
/// Applies damage.
/// </summary>
internal interface IDamageService
{
}
