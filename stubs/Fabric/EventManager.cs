// Stand-in for the Fabric audio library's EventManager: posted sound events are logged and the parameters set on them held; nothing is played.
namespace Fabric
{
    public class EventManager
    {
        // The last value set on each event's parameter, by the object it was set at.
        internal readonly System.Collections.Generic.Dictionary<(UnityEngine.GameObject, string, string), float> parameters = new System.Collections.Generic.Dictionary<(UnityEngine.GameObject, string, string), float>();

        public static EventManager Instance { get; } = new EventManager();

        public bool PostEvent(string eventName)
        {
            UnityEngine.Debug.Log("Fabric event: " + eventName);
            return true;
        }

        public bool PostEvent(string eventName, EventAction action)
        {
            UnityEngine.Debug.Log("Fabric event: " + eventName + " " + action);
            return true;
        }

        public bool PostEvent(string eventName, EventAction action, object parameter, UnityEngine.GameObject source)
        {
            UnityEngine.Debug.Log("Fabric event: " + eventName + " " + action + " at " + source.name);
            return true;
        }

        public void SetParameter(string eventName, string parameterName, float value, UnityEngine.GameObject source)
        {
            parameters[(source, eventName, parameterName)] = value;
        }
    }
}
