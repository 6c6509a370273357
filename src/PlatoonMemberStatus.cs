/// <summary>
/// A platoon member's status: the member and the status.
/// </summary>
internal sealed class PlatoonMemberStatus
{
    public string Member;
    public string Status;
}
