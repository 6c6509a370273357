/// <summary>
/// Which players are ignored.
/// </summary>
internal interface IPlayerValidator
{
    bool IsIgnored(TargetType targetType, int actorId);
}
