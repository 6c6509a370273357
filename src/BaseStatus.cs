/// <summary>
/// Which players and bases are destroyed.
/// </summary>
internal abstract class BaseStatus
{
    public abstract bool IsDestroyed(TargetType targetType, int actorId);

    public abstract bool IsTeamBase(int index);
}
