/// <summary>
/// What an overclock level does to a robot's parts: the factor on the electroplate's
/// charging-disabled time and on the tesla ram's damage.
/// </summary>
public sealed class OverclockerLevelData
{
    public float electroplateRechargeTime = 1f;
    public float teslaRamDamage = 1f;
}
