/// <summary>
/// Listens for the player kicked from the platoon.
/// </summary>
internal interface IPlatoonKickedListener : IBuffsBase
{
}
