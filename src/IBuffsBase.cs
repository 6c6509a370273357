/// <summary>
/// Marker shared by the listener and handler interfaces that a listener factory binds.
/// </summary>
interface IBuffsBase
{
}
