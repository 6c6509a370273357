/// <summary>
/// A chat channel of one kind.
/// </summary>
internal abstract class ChatChannel2
{
    internal enum ChannelKind
    {
        Mothership,
        Simulation,
        SinglePlayer,
        Platoon,
        Friend
    }
}
