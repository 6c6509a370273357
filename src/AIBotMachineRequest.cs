using PlayerIOClient;

/// <summary>
/// Loads the model of the practice bots' robot, as fz loads the player's.
/// </summary>
internal sealed class AIBotMachineRequest : fz
{
    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadBotMachine");
    }
}
