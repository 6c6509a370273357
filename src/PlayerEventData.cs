/// <summary>
/// What a player event tells.
/// </summary>
internal sealed class PlayerEventData
{
}
