/// <summary>
/// Marks a part's script that only works in single-player battles.
/// </summary>
internal interface IDisableInMultiplayer
{
}
