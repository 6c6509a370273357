// Stand-in for the PlayerIO client library's Multiplayer: joins a room of the server stand-in, which may refuse the join.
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
            var connection = new Connection(_client.ConnectUserId, roomType);
            string error = Server.GameServer.JoinRoom(_client.ConnectUserId, roomType, joinData, connection);
            Server.GameServer.Later(() =>
            {
                if (error == null)
                {
                    successCallback(connection);
                }
                else
                {
                    errorCallback(new PlayerIOError(error));
                }
            });
        }
    }
}
