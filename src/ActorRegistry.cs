using System.Collections.Generic;

internal sealed class ActorRegistry {
    /// <summary>
    /// Records are keyed first by target type and then by index. The inner dictionary for a type is
    /// created the first time that type is registered.
    /// </summary>
    private Dictionary<TargetType, Dictionary<int, TargetRecord>> records = new Dictionary<TargetType, Dictionary<int, TargetRecord>>();

    public ActorRegistry() {
    }
    public void Register(TargetType type, int index, TargetRecord controller) {
        if (!this.records.ContainsKey(type)) {
            this.records[type] = new Dictionary<int, TargetRecord>();
        }
        // Dictionary.Add throws ArgumentException when the same index is registered twice for one
        // type.
        this.records[type].Add(index, controller);
    }
    public void Unregister(TargetType type, int index) {
        // Throws KeyNotFoundException if this type was never registered. A missing index inside a
        // known type is a silent no-op.
        this.records[type].Remove(index);
    }
    public TargetRecord Lookup(TargetType type, int index) {
        // Throws KeyNotFoundException when either the type or the index is unknown.
        return this.records[type][index];
    }
}
