/// <summary>
/// The context of an online battle scene: it creates MainSimulationMultiplayer.
/// </summary>
public sealed class SimulationMultiplayerContext : UnityContext<MainSimulationMultiplayer>
{
}
