public sealed class OverclockerLevelData
{
    // How much an overclock level scales a part's top speed.
    public float caterpillarTrackTopSpeed = 1f;
    public float rotorTopSpeed = 1f;
}
