/// <summary>
/// A shot's record.
/// </summary>
internal abstract class HealEntry
{
    public abstract int shooterIndex { get; }

    public abstract Byte3 weaponSlot { get; }
}
