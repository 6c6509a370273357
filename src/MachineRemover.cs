using Simulation.SinglePlayer;

/// <summary>
/// Removes the machines of bots from a practice battle.
/// </summary>
internal sealed class MachineRemover
{
    public void DespawnAI(AIMind mind)
    {
        Utility.Console.Log("Bot " + mind.name + " despawned at t=" + UnityEngine.Time.time.ToString("0.00"));
        mind.gameObject.SetActive(false);
    }
}
