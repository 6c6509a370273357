// Stand-in for the Photon client library's OperationRequest: an operation code and its parameters.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class OperationRequest
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }
}
