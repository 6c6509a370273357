// Stand-in for the PlayerIO client library's entry point; sign-in is answered by the server stand-in in this process.
using System.Collections.Generic;

namespace PlayerIOClient
{
    public static class PlayerIO
    {
        public static void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
        {
            string userId;
            string error = Server.GameServer.AuthenticatePlayerIO(authenticationArguments, out userId);
            Server.GameServer.Later(() =>
            {
                if (error == null)
                {
                    successCallback(new Client(userId));
                }
                else
                {
                    errorCallback(new PlayerIOError(error));
                }
            });
        }
    }
}
