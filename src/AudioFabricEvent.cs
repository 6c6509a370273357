/// <summary>
/// The Fabric event name of each game sound event.
/// </summary>
internal static class AudioFabricEvent
{
    public static string Name(AudioFabricGameEvents gameEvent)
    {
        return "Audio/" + gameEvent;
    }
}
