/// <summary>
/// A cube's data.
/// </summary>
internal abstract class BuffEntity
{
}
