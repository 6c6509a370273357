// Stand-in for the overlay's game-events library (OWGameEvents): an event handed to it is logged with its room, name and data.
using System.Text;

namespace OWGameEvents
{
    public static class OwGameEventsDllWrapper
    {
        public struct OwGameEvent
        {
            private byte[] _name;
            private byte[] _data;

            public void SetName(byte[] name)
            {
                _name = name;
            }

            public void SetData(byte[] data)
            {
                _data = data;
            }

            internal static string Text(byte[] ansi)
            {
                return Encoding.Latin1.GetString(ansi).TrimEnd('\0');
            }

            public override string ToString()
            {
                return Text(_name) + " " + Text(_data);
            }
        }

        public static void owgame_events_trigger_event(int roomId, ref OwGameEvent gameEvent)
        {
            UnityEngine.Debug.Log("OWGameEvents: room " + roomId + " event " + gameEvent);
        }
    }
}
