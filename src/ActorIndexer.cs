using System.Collections.Generic;

/// <summary>
/// Maps between target indexes and actor ids: SetActorId gives an index its actor id, GetActorId reads
/// it, and GetMachineId finds the index, where the target's machine is kept, of an actor id.
/// </summary>
internal sealed class ActorIndexer
{
    private readonly Dictionary<(TargetType, int), int> _actorIds = new Dictionary<(TargetType, int), int>();

    public void SetActorId(TargetType targetType, int index, int value)
    {
        _actorIds[(targetType, index)] = value;
    }

    public int GetActorId(TargetType targetType, int index)
    {
        return _actorIds[(targetType, index)];
    }

    /// <summary>
    /// Throws KeyNotFoundException for an actor id no index was given.
    /// </summary>
    public int GetMachineId(TargetType targetType, int actorId)
    {
        foreach (KeyValuePair<(TargetType, int), int> entry in _actorIds)
        {
            if (entry.Key.Item1 == targetType && entry.Value == actorId)
            {
                return entry.Key.Item2;
            }
        }
        throw new KeyNotFoundException(targetType + " actor " + actorId);
    }
}
