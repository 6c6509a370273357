namespace Simulation.Pit
{
    /// <summary>
    /// The chat of Pit battles.
    /// </summary>
    internal abstract class PitChatController : ChatControllerBase
    {
    }
}
