/// <summary>
/// Heal outcome: target kind, owner body and the amount recorded for each part.
/// </summary>
internal sealed class TargetingResult {
    public TargetType TargetKind;
    public UnityEngine.Rigidbody Body;
    public System.Collections.Generic.Dictionary<BuffEntity, int> Contributions = new System.Collections.Generic.Dictionary<BuffEntity, int>();
}
