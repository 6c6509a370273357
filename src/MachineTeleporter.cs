using System.Collections;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Tasks.ExtraTasks;
using UnityEngine;

/// <summary>
/// Brings a robot in through the teleporter. The robot stays hidden while its cubes arrive: the
/// teleport effect stands where it will appear and the teleport sound plays, a step a cube. Then
/// the robot shows where it stands, at rest, and the effect goes.
/// </summary>
internal sealed class MachineTeleporter
{
    private const float ArrivalTime = 1f;

    [Inject]
    internal PlayerSceneRegistry PlayerViews { private get; set; }

    [Inject]
    internal IMachineTeleportAudio TeleportAudio { private get; set; }

    [Inject]
    internal LegView TeleportEffect { private get; set; }

    public void Teleport(FasterList<BuffEntity> cubes, Rigidbody body, TargetType targetType, int index)
    {
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        GameObject root = PlayerRootLocator.GetRoot(PlayerViews.GetGameObject(targetType, index).transform).gameObject;
        GameObject effect = TeleportEffect.Root == null ? null : Object.Instantiate(TeleportEffect.Root, body.worldCenterOfMass, body.rotation);
        if (effect != null)
        {
            effect.SetActive(true);
        }
        TaskRunner.Instance.Run(TeleportAudio.PlayAudio(0f, false, cubes.Count, root), true);
        TaskRunner.Instance.Run(Arrive(root, effect, cubes.Count), true);
    }

    private IEnumerator Arrive(GameObject root, GameObject effect, int steps)
    {
        yield return new WaitForSecondsEnumerator(ArrivalTime);
        root.SetActive(true);
        if (effect != null)
        {
            Object.Destroy(effect);
        }
        Utility.Console.Log("Teleported in: " + root.name + " at " + root.transform.position + " in " + steps + " steps");
    }
}
