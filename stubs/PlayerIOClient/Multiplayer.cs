// Stand-in for the PlayerIO client library's Multiplayer: joins a room of the server stand-in.
using System.Collections.Generic;

namespace PlayerIOClient
{
    public class Multiplayer
    {
        readonly Client _client;

        internal Multiplayer(Client client)
        {
            _client = client;
        }

        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
        {
            Server.GameServer.Later(() => successCallback(new Connection(_client.ConnectUserId, roomType)));
        }
    }
}
