/*
 * Each physics step, finds the cube at the centre of the screen and reports it to CubeSelection.
 * The step casts a ray of up to 20 units against three layers. It hashes the hit rigidbody's
 * position to look up a WeaponMount, and takes that mount's range data as the highlighted cube.
 */
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    public sealed class CubeRaycaster : MonoBehaviour
    {
        private int castingLayerMask;

        [Inject]
        internal CubeSelection Selection { private get; set; }

        [Inject]
        internal PlayerMachineSet Resolver { private get; set; }

        private void Awake()
        {
            // Each layer index sets one bit; a layer numbered 3, for example, adds 1 << 3 = 8.
            castingLayerMask = (1 << PhysicsLayers.interactable) | (1 << PhysicsLayers.backpack) | (1 << PhysicsLayers.mech);
        }

        private void FixedUpdate()
        {
            Ray screenRay;
            RaycastHit hitInfo;
            BuffEntity hitKube;
            Vector3 screenPoint = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);

            screenRay = Camera.main.ScreenPointToRay(screenPoint);

            hitKube = null;

            // Hits without a rigidbody count as no cube.
            if (Physics.Raycast(screenRay, out hitInfo, 20, castingLayerMask) && hitInfo.rigidbody != null)
            {
                WeaponMount target = Resolver.GetCubeData(MuzzleLocator.HashLocation(hitInfo.rigidbody.position, TargetType.Player));

                if (target != null)
                {
                    hitKube = target.GetRangeData();
                }
            }

            // This runs on every step, even after a miss, so a null cube clears the highlight.
            Selection.SetHighlightedKubeValueHolder(hitInfo, hitKube);
        }
    }
}
