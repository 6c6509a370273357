/// <summary>
/// Which targets take part: a target counts once it is registered, the rest are ignored.
/// </summary>
internal interface IPlayerValidator
{
    bool IsIgnored(TargetType targetType, int actorId);

    void RegisterTarget(TargetType targetType, int actorId);
    bool IsPlayerActive(TargetType targetType, int actorId);
}
