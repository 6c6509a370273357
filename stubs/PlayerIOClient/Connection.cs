// Stand-in for the PlayerIO client library's Connection: messages to a room of the server stand-in, answered on a later frame; the server may also send by itself or close it.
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

        public event DisconnectEventHandler OnDisconnect;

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

        // A message the server sends by itself, on the next frame.
        internal void Receive(Message message)
        {
            Server.GameServer.Later(() =>
            {
                if (Connected && OnMessage != null)
                {
                    OnMessage(this, message);
                }
            });
        }

        // The server closes the connection; the client hears of it on the next frame.
        internal void Drop(string reason)
        {
            Connected = false;
            Server.GameServer.Later(() => OnDisconnect?.Invoke(this, reason));
        }
    }
}
