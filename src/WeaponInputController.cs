/// <summary>
/// The local player's weapon input in Normal and Ranked battles.
/// </summary>
internal abstract class WeaponInputController
{
}
