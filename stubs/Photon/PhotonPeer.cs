// Stand-in for the Photon client library's PhotonPeer: the custom types registered for its wire format, each with its code and its serialize and deserialize methods.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    public class PhotonPeer
    {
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
