// Stand-in for the PlayerIO client library's Connection: messages to a room of the server stand-in, answered on a later frame.
namespace PlayerIOClient
{
    public class Connection
    {
        readonly string _userId;
        readonly string _roomType;

        internal Connection(string userId, string roomType)
        {
            _userId = userId;
            _roomType = roomType;
            Connected = true;
        }

        public event MessageReceivedEventHandler OnMessage;

        public bool Connected { get; private set; }

        public void Send(Message message)
        {
            foreach (Message reply in Server.GameServer.HandleMessage(_userId, _roomType, message))
            {
                Server.GameServer.Later(() =>
                {
                    if (Connected && OnMessage != null)
                    {
                        OnMessage(this, reply);
                    }
                });
            }
        }

        public void Disconnect()
        {
            Connected = false;
        }
    }
}
