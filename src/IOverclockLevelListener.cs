/// <summary>
/// Listens to the overclock level of the weapons.
/// </summary>
internal interface IOverclockLevelListener
{
}
