/// <summary>
/// A robot thumbnail's new version: the robot's slot and the version.
/// </summary>
internal sealed class ThumbnailVersionData
{
    public readonly UniqueSlotIdentifier slot;
    public readonly uint version;

    public ThumbnailVersionData(UniqueSlotIdentifier slot, uint version)
    {
        this.slot = slot;
        this.version = version;
    }
}
