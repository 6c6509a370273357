/// <summary>
/// Holds one unsigned 64-bit tick count in a public mutable field.
/// </summary>
internal sealed class TimeStamp
{
    public ulong Ticks;
}
