/*
 * Empty MonoBehaviour that adds nothing beyond its base class.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class UnityContext : MonoBehaviour
{
    
}
