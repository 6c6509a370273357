// Stand-in for the PlayerIO client library's Client: a signed-in user's handle on the game's services.
namespace PlayerIOClient
{
    public class Client
    {
        internal Client(string connectUserId)
        {
            ConnectUserId = connectUserId;
            Multiplayer = new Multiplayer(this);
        }

        public string ConnectUserId { get; private set; }

        public Multiplayer Multiplayer { get; private set; }
    }
}
