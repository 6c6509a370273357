/// <summary>
/// The local player's weapon input in practice battles.
/// </summary>
internal sealed class AIWeaponInputController
{
}
