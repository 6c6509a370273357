/// <summary>
/// The player's platoon: its id, none when the player is in no platoon, and its member count.
/// </summary>
internal sealed class MachineData
{
    private string _platoonId;
    private int _memberCount;

    public bool IsInPlatoon()
    {
        return _platoonId != null;
    }

    public string GetPlatoonId()
    {
        return _platoonId;
    }

    public int GetMemberCount()
    {
        return _memberCount;
    }
}
