/// <summary>
/// Names a data bundle to download: its name and version.
/// </summary>
internal struct BundleKey
{
    public readonly string name;
    public readonly uint version;

    public BundleKey(string name, uint version)
    {
        this.name = name;
        this.version = version;
    }
}
