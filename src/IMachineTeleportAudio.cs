using System.Collections;
using UnityEngine;

/// <summary>
/// The sounds of a robot teleporting, of its damaged cubes and of its explosion.
/// </summary>
internal interface IMachineTeleportAudio
{
    IEnumerator PlayAudio(float delay, bool isBoss, int stepCount, GameObject source);

    void PlayDamagedCubeAudio(GameObject emitter);

    void PlayExplodeRobotSound(GameObject emitter);
}
