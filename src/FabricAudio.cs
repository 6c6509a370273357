/// <summary>
/// The names of the parameters of the game's Fabric sound events.
/// </summary>
internal static class FabricAudio
{
    public const string press = "press";
    public const string RidgeLevel = "RidgeLevel";
    public const string mute = "mute";
    public const string accel = "accel";
    public const string force = "force";
    public const string IntensityChanger = "IntensityChanger";
    public const string PistonSlip = "PistonSlip";
}
