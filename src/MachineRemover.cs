/// <summary>
/// Removes the machines of bots from a practice battle.
/// </summary>
internal abstract class MachineRemover
{
}
