/// <summary>
/// A submission tier, for robots of up to its cube limit: the upload fee is its percentage of the
/// robot's soft cost, raised by the premium multiplier; the robot sells at its markup percentage
/// of its costs.
/// </summary>
internal sealed class RobotSubmissionListEntry
{
    private readonly uint _cubeLimit;
    private readonly uint _feePercent;
    private readonly uint _markupPercent;

    public RobotSubmissionListEntry(uint cubeLimit, uint feePercent, uint markupPercent)
    {
        _cubeLimit = cubeLimit;
        _feePercent = feePercent;
        _markupPercent = markupPercent;
    }

    public uint GetCubeLimit()
    {
        return _cubeLimit;
    }

    public uint ComputeUploadCost(uint softCost, float multiplier)
    {
        return (uint)(softCost * _feePercent / 100f * multiplier);
    }

    public uint ComputeSoftCurrencyValue(uint softCost)
    {
        return softCost * _markupPercent / 100u;
    }

    public uint ComputeHardCurrencyValue(uint hardCost, uint premiumCost)
    {
        return (hardCost + premiumCost) * _markupPercent / 100u;
    }
}
