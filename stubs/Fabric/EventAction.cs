// Stand-in for the Fabric audio library's EventAction: what a posted event asks of its sound.
namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound
    }
}
