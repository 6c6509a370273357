/// <summary>
/// Maps between target indexes and actor ids.
/// </summary>
internal abstract class ActorIndexer
{
    public abstract int GetActorId(TargetType targetType, int index);

    public abstract int GetMachineId(TargetType targetType, int index);

    public abstract void nxe(TargetType targetType, int index, int value);
}
