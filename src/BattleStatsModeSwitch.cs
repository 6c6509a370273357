/// <summary>
/// Switches the battle's stats display between its modes.
/// </summary>
internal sealed class BattleStatsModeSwitch : IBattleStatsModeSwitch
{
}
