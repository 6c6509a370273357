/// <summary>
/// A built robot's connections: the root cube's node and the record its connection graph
/// finished with.
/// </summary>
internal sealed class MachineConnections
{
    public HealLink RootNode;
    public TargetRecord GraphRecord;

    /// <summary>
    /// Joins a node to one found through its connection point; a node is joined to another once.
    /// </summary>
    public static void Join(HealLink node, HealLink joined, ConnectionPoint point)
    {
        node.Join(joined, point);
    }
}
