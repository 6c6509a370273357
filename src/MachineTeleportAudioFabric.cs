/*
 * Plays teleport and damage sounds through the Fabric event manager, using event names taken from
 * FabricAudioDefinitions values via ToString. PlayAudio is a coroutine that waits out the delay
 * and then posts one teleport event. Bosses always get their own event; for everything else,
 * stepCount decides which event plays, if any.
 */
using System.Collections;

using UnityEngine;

using Fabric;

public sealed class MachineTeleportAudioFabric : IMachineTeleportAudio
{
    public IEnumerator PlayAudio(float delay, bool isBoss, int stepCount, GameObject source)
    {
        yield return new WaitForSeconds(delay);

        if (isBoss)
        {
            EventManager.Instance.PostEvent(FabricAudioDefinitions.TeleportItemSquare.ToString(), EventAction.PlaySound, null, source);
        }
        else
        {
            if (stepCount == 1)
            {
                // A single square plays no teleport sound.
            }
            else if (stepCount <= 10)
            {
                // Reached for every count of 10 or less except 1, which includes zero or negative
                // counts; counts above 10 play the big event.
                EventManager.Instance.PostEvent(FabricAudioDefinitions.TeleportBox.ToString(), EventAction.PlaySound, null, source);
            }
            else
            {
                EventManager.Instance.PostEvent(FabricAudioDefinitions.TeleportBoxBig.ToString(), EventAction.PlaySound, null, source);
            }
        }
    }

    public void PlayDamagedCubeAudio(GameObject emitter)
    {
        EventManager.Instance.PostEvent(FabricAudioDefinitions.CubeShot.ToString(), EventAction.PlaySound, null, emitter);
    }

    public void PlayExplodeRobotSound(GameObject emitter)
    {
        EventManager.Instance.PostEvent(FabricAudioDefinitions.DestructionMassive.ToString(), EventAction.PlaySound, null, emitter);
    }
}
