// Stand-in for the Photon client library's OperationResponse: the server's answer to an operation.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte parameterCode]
        {
            get { return Parameters[parameterCode]; }
            set { Parameters[parameterCode] = value; }
        }
    }
}
