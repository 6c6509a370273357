/// <summary>
/// Marks a social event listener.
/// </summary>
internal interface INakedListener
{
}
