using System.Collections;
using UnityEngine;

/// <summary>
/// The sounds of a robot teleporting.
/// </summary>
internal interface IMachineTeleportAudio
{
    IEnumerator PlayAudio(float delay, bool isBoss, int stepCount, GameObject source);
}
