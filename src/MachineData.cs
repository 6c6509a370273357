using System.Collections.Generic;

/// <summary>
/// The player's platoon: its id, none when the player is in no platoon, its member count, its
/// leader and the status each member set.
/// </summary>
internal sealed class MachineData
{
    private string _platoonId;
    private int _memberCount;
    private string _leader;
    private Dictionary<string, string> _statuses = new Dictionary<string, string>();

    public MachineData()
    {
    }

    /// <summary>
    /// The platoon as the social server sent it: its id, its leader and each member's status.
    /// </summary>
    public MachineData(string platoonId, string leader, Dictionary<string, string> statuses)
    {
        _platoonId = platoonId;
        _leader = leader;
        _statuses = new Dictionary<string, string>(statuses);
        _memberCount = statuses.Count;
    }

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

    public string GetLeader()
    {
        return _leader;
    }

    public void SetLeader(string leader)
    {
        _leader = leader;
    }

    /// <summary>
    /// Sets a member's status.
    /// </summary>
    public void SetMemberStatus(string member, string status)
    {
        _statuses[member] = status;
    }

    public object Clone()
    {
        MachineData copy = (MachineData)MemberwiseClone();
        copy._statuses = new Dictionary<string, string>(_statuses);
        return copy;
    }
}
