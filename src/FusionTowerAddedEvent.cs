/// <summary>
/// A fusion tower added to the match: its target type and its id.
/// </summary>
internal sealed class FusionTowerAddedEvent
{
    public TargetType Type;
    public EntityId EntityId;
}
