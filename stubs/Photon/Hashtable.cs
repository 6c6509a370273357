// Stand-in for the Photon client library's Hashtable: a dictionary of values by key.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
    }
}
