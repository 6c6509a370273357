using System.IO;

/// <summary>
/// The automatic health regeneration's settings: how long after a hit a robot starts to
/// regenerate, in seconds, and how much health it regains a second. Read from the answer's bytes:
/// the delay as a float, then the health as an int.
/// </summary>
internal sealed class AutoRegenHealthSettingsData
{
    public readonly float Delay;
    public readonly int HealthPerSecond;

    public AutoRegenHealthSettingsData(byte[] data)
    {
        using (var reader = new BinaryReader(new MemoryStream(data)))
        {
            Delay = reader.ReadSingle();
            HealthPerSecond = reader.ReadInt32();
        }
    }
}
