using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

namespace Simulation.SinglePlayer
{
    /// <summary>
    /// A practice bot: it drives to random wander targets and, while a player is within
    /// sight, shoots at it.
    /// </summary>
    public sealed class AIMind : MonoBehaviour
    {
        public float speed = 5f;
        public float sightRange = 60f;
        public float accuracy = 5f;
        public float retargetInterval = 10f;
        public float wanderDistance = 50f;
        public float arrivalRadius = 4f;

        public bool isPaused { get; set; }

        internal readonly AIInputWrapper input = new AIInputWrapper();
        internal readonly AIWeaponRaycast weaponRaycast = new AIWeaponRaycast();

        [Inject]
        internal PlayerSceneRegistry Players { private get; set; }

        private RandomWanderer _wanderer;
        private ShootingBehaviour _shooting;
        private Rigidbody _body;
        private Vector3 _lastTarget;
        private float _lastFire;

        private void Start()
        {
            _body = GetComponent<Rigidbody>();
            _wanderer = new RandomWanderer(transform, retargetInterval, wanderDistance, arrivalRadius);
            _shooting = new ShootingBehaviour(transform, input, weaponRaycast, accuracy);
        }

        private void Update()
        {
            if (isPaused)
            {
                return;
            }
            _wanderer.Advance(Time.deltaTime);
            if (_wanderer.GetTarget() != _lastTarget)
            {
                _lastTarget = _wanderer.GetTarget();
                Utility.Console.Log("Bot " + name + " wanders to " + _lastTarget.ToString("F1"));
            }
            Vector3 direction = _wanderer.GetDirectionToTarget();
            direction.y = 0f;
            _body.velocity = direction.normalized * speed;

            _shooting.Tick(Time.deltaTime);
            Rigidbody player = PlayerBody();
            if (IsPlayerFound())
            {
                _shooting.ShootAt(player.worldCenterOfMass);
            }
            if (input.fire1 != _lastFire)
            {
                _lastFire = input.fire1;
                Utility.Console.Log("Bot " + name + (_lastFire > 0f ? " fires at " + weaponRaycast.aimPoint.ToString("F1") : " stops firing") + " at t=" + Time.time.ToString("0.00"));
            }
        }

        public bool IsPlayerFound()
        {
            Rigidbody player = PlayerBody();
            return player != null && (player.worldCenterOfMass - transform.position).sqrMagnitude <= sightRange * sightRange;
        }

        // The nearest player's robot; the bots' robots, carried by their bodies, are none.
        private Rigidbody PlayerBody()
        {
            Rigidbody nearest = null;
            foreach (int index in Players.Indices(TargetType.Player))
            {
                GameObject root = Players.GetGameObject(TargetType.Player, index);
                if (root.activeInHierarchy && root.GetComponentInParent<AIMind>() == null && (nearest == null || (root.transform.position - transform.position).sqrMagnitude < (nearest.position - transform.position).sqrMagnitude))
                {
                    nearest = root.GetComponent<Rigidbody>();
                }
            }
            return nearest;
        }
    }
}
