using System;

/// <summary>
/// The Fabric event name of each game sound event.
/// </summary>
internal static class AudioFabricEvent
{
    /// <summary>
    /// The event names in the order of AudioFabricGameEvents, so a sound's value indexes its name.
    /// </summary>
    public static readonly string[] StringEvents = Array.ConvertAll((AudioFabricGameEvents[])Enum.GetValues(typeof(AudioFabricGameEvents)), Name);

    public static string Name(AudioFabricGameEvents gameEvent)
    {
        return "Audio/" + gameEvent;
    }
}
