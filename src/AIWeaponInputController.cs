/// <summary>
/// The local player's weapon input in practice battles, as in the others.
/// </summary>
internal sealed class AIWeaponInputController : WeaponInputController
{
}
