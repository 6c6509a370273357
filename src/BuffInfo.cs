/// <summary>
/// Holds a labelled buff together with its start and end times.
/// </summary>
struct BuffInfo
{
    internal string Label;
    internal uint StartTime;
    internal uint EndTime;
}
