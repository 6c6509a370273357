/// <summary>
/// The binding of the player's weapons.
/// </summary>
internal sealed class WeaponBinding
{
}
