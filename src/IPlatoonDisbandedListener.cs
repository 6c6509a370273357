/// <summary>
/// Listens for the platoon disbanded.
/// </summary>
internal interface IPlatoonDisbandedListener : IBuffsBase
{
}
