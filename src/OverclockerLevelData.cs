/// <summary>
/// What an overclock level does to a robot's parts: the factor on the electroplate's
/// charging-disabled time, on the tesla ram's damage and on the tracks' and rotors' top speed.
/// </summary>
public sealed class OverclockerLevelData
{
    public float electroplateRechargeTime = 1f;
    public float teslaRamDamage = 1f;
    // How much an overclock level scales a part's top speed.
    public float caterpillarTrackTopSpeed = 1f;
    public float rotorTopSpeed = 1f;
}
