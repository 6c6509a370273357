using PlayerIOClient;

/// <summary>
/// Loads the model of the practice bots' robot, as LoadCurrentMachineRequest loads the player's.
/// </summary>
internal sealed class AIBotMachineRequest : LoadCurrentMachineRequest
{
    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadBotMachine");
    }
}
