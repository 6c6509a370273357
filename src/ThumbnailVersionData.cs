/// <summary>
/// A robot thumbnail's new version: the robot's slot and the version.
/// </summary>
internal sealed class ThumbnailVersionData
{
    public readonly UniqueSlotIdentifier xyt;
    public readonly uint xyu;

    public ThumbnailVersionData(UniqueSlotIdentifier slot, uint version)
    {
        xyt = slot;
        xyu = version;
    }
}
