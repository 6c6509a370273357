/// <summary>
/// Switches the battle's stats display between its modes.
/// </summary>
internal interface IBattleStatsModeSwitch : Svelto.ES.Legacy.IComponent
{
}
