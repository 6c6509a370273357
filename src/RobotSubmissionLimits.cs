/// <summary>
/// How many robots the player has in the community shop, and how many it may have.
/// </summary>
internal sealed class RobotSubmissionLimits
{
    public uint submittedCount;
    public uint maximumCount;
}
