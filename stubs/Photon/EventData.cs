// Stand-in for the Photon client library's EventData: an event the server sends, with its code and parameters.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
    }
}
