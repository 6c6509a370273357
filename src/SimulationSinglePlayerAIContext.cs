/// <summary>
/// The context of a practice scene against bots: it creates MainSimulationSinglePlayerAI.
/// </summary>
public sealed class SimulationSinglePlayerAIContext : UnityContext<MainSimulationSinglePlayerAI>
{
}
