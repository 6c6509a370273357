/// <summary>
/// A chat author's league, carried with each message.
/// </summary>
internal enum ExtraSettings
{
}
