/// <summary>
/// A request to damage a target.
/// </summary>
internal abstract class AttackRequest
{
    public abstract int vsh { get; }
}
