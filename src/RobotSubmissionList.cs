using System.Collections.Generic;

/// <summary>
/// The submission tiers, by cube limit from the smallest.
/// </summary>
internal sealed class RobotSubmissionList
{
    public List<RobotSubmissionListEntry> list = new List<RobotSubmissionListEntry>();
}
