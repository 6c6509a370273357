/// <summary>
/// What a chat service request reports.
/// </summary>
internal sealed class ServiceResponse
{
    public ServiceResponse(bool hasPremium, bool isDeveloper, bool isModerator)
    {
        HasPremium = hasPremium;
        IsDeveloper = isDeveloper;
        IsModerator = isModerator;
    }

    public bool HasPremium { get; private set; }

    public bool IsDeveloper { get; private set; }

    public bool IsModerator { get; private set; }
}
