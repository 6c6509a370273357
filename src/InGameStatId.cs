/// <summary>
/// The battle statistics a stat update can carry.
/// </summary>
internal enum InGameStatId
{
}
