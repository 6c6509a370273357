// Stand-in for the Photon client library's PhotonPeer: a connection to the server stand-in's Photon service named by the address, whose operations it answers; answers, events and status changes wait in the peer until it is serviced, as received data waits for Photon's Service each frame. Also the custom types registered for its wire format, each with its code and its serialize and deserialize methods.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    public class PhotonPeer
    {
        // Photon's authenticate operation and its user id parameter: the player the connection is for.
        const byte AuthenticateOperation = 230;
        const byte UserIdParameter = 225;

        readonly IPhotonPeerListener _listener;
        readonly Queue<Action> _received = new Queue<Action>();
        string _serverAddress;
        string _userId;
        bool _connected;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            _listener = listener;
        }

        // The service in this process connects at once, dropping what the last connection left; false when the
        // peer is connected already.
        public bool Connect(string serverAddress, string applicationName)
        {
            if (_connected)
            {
                return false;
            }
            _connected = true;
            _serverAddress = serverAddress;
            _received.Clear();
            Server.GameServer.Connect(this);
            _received.Enqueue(() => _listener.OnStatusChanged(StatusCode.Connect));
            return true;
        }

        // The server handles the operation now; its answer waits for the next Service. Once an authentication is
        // answered, the server's events for that player reach the listener too.
        public bool OpCustom(OperationRequest operationRequest, bool sendReliable, byte channelId, bool encrypt)
        {
            if (!_connected)
            {
                return false;
            }
            if (operationRequest.OperationCode == AuthenticateOperation)
            {
                _userId = (string)operationRequest.Parameters[UserIdParameter];
            }
            OperationResponse response = Server.GameServer.HandleOperation(_serverAddress, _userId, operationRequest);
            if (operationRequest.OperationCode == AuthenticateOperation && response.ReturnCode == 0)
            {
                Server.GameServer.Listen(_serverAddress, _userId, OnServerEvent);
            }
            _received.Enqueue(() => _listener.OnOperationResponse(response));
            return true;
        }

        // Hands the listener what has arrived since the last call.
        public void Service()
        {
            for (int count = _received.Count; count > 0; count--)
            {
                _received.Dequeue()();
            }
        }

        // Drops what has not been handed on yet; the server sends no more events, and the listener hears of the
        // disconnection on the next Service. The server's reset ends its connections this way too.
        public void Disconnect()
        {
            if (!_connected)
            {
                return;
            }
            _connected = false;
            Server.GameServer.Disconnect(this, OnServerEvent);
            _received.Clear();
            _received.Enqueue(() => _listener.OnStatusChanged(StatusCode.Disconnect));
        }

        void OnServerEvent(EventData eventData)
        {
            _received.Enqueue(() => _listener.OnEvent(eventData));
        }

        static readonly Dictionary<Type, byte> _codes = new Dictionary<Type, byte>();
        static readonly Dictionary<byte, KeyValuePair<SerializeMethod, DeserializeMethod>> _methods = new Dictionary<byte, KeyValuePair<SerializeMethod, DeserializeMethod>>();

        // Refuses a code or a type that is registered already, as Photon does.
        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            if (_codes.ContainsKey(customType) || _methods.ContainsKey(code))
            {
                return false;
            }
            _codes[customType] = code;
            _methods[code] = new KeyValuePair<SerializeMethod, DeserializeMethod>(serializeMethod, constructor);
            return true;
        }

        // A parameter as it crosses the wire: a registered type goes through its methods, other values as they are.
        public static object Transfer(object value)
        {
            byte code;
            if (value == null || !_codes.TryGetValue(value.GetType(), out code))
            {
                return value;
            }
            KeyValuePair<SerializeMethod, DeserializeMethod> methods = _methods[code];
            return methods.Value(methods.Key(value));
        }
    }
}
