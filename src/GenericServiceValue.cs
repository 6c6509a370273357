/// <summary>
/// The value a generic service request hands back.
/// </summary>
internal sealed class GenericServiceValue
{
}
