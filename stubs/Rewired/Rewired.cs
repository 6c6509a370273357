// Stand-in for the Rewired input library: a player whose actions are held while their keys, as the game's input map gives them, are held.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public sealed class Player
    {
        // The game's input map: each action and its key.
        static readonly Dictionary<string, KeyCode> Actions = new Dictionary<string, KeyCode>
        {
            { "SELECT KUBE COLOR", KeyCode.C },
        };

        public bool GetButton(string actionName)
        {
            KeyCode key;
            return Actions.TryGetValue(actionName, out key) && Input.GetKey(key);
        }
    }
}
