// Stand-in for the Fabric audio library's EventManager: posted sound events are logged; nothing is played.
namespace Fabric
{
    public class EventManager
    {
        public static EventManager Instance { get; } = new EventManager();

        public bool PostEvent(string eventName)
        {
            UnityEngine.Debug.Log("Fabric event: " + eventName);
            return true;
        }

        public bool PostEvent(string eventName, EventAction action, object parameter, UnityEngine.GameObject source)
        {
            UnityEngine.Debug.Log("Fabric event: " + eventName + " " + action + " at " + source.name);
            return true;
        }
    }
}
