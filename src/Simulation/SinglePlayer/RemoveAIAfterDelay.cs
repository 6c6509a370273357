/*
 * Despawns an AI machine in one of two cases: its lifetime runs out, or it has stayed inside a
 * small radius for a set number of one-second samples while its mind has not found a player.
 * Update counts the lifetime down only while the mind is not paused. LateUpdate takes position
 * samples into a sliding window and tests them. Both paths end in RemoveMachine, which hands the
 * mind to the injected MachineRemover and then destroys this component.
 */
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
    public sealed class RemoveAIAfterDelay : MonoBehaviour
    {
        [Inject]
        internal MachineRemover RemovalHandler
        {
            private get { return _removalHandler; }
            set {_removalHandler = value; }
        }

        public float totalLifeTime
        {
            private get { return _livingTime; }
            set { _livingTime = value; }
        }

        public float respawnAfterStuck
        {
            private get { return _respawnAfterStuckTime; }
            set { _respawnAfterStuckTime = value; }
        }

        public float respawnDistance
        {
            private get { return _respawnDistanceSquare; }
            set { _respawnDistanceSquare = value; }
        }

        public AIMind mind
        {
            private get { return _mind; }
            set { _mind = value; }
        }

        void Start()
        {
            _spawnPos = transform;
            // Squares the configured distance once so it can be compared with sqrMagnitude, e.g. 3
            // becomes 9; a value set after Start stays unsquared.
            respawnDistance *= respawnDistance;
        }
        void Update()
        {
            if (mind.isPaused)
                return;

            totalLifeTime -= Time.deltaTime;
            if (totalLifeTime < 0f)
                RemoveMachine();
        }
        void LateUpdate()
        {
            DoRespawnCheck();
        }

        void DoRespawnCheck()
        {
            // The timer drops every frame, but a sample is taken only once it goes below zero,
            // then it is reset to one second.
            _checkTime -= Time.deltaTime;

            if (_checkTime >= 0f)
                return;

            // Returns before the timer is reset, so while a player is found the check repeats
            // every frame and no sample is added.
            if (mind.IsPlayerFound())
                return;

            _checkTime = 1f;
            // Truncates the setting to a sample count, e.g. 5.7 gives 5 samples, about five
            // seconds.
            int counts = (int)respawnAfterStuck;
            Vector3 pos = _spawnPos.position;

            previousPositions.Add(pos);

            // Keeps only the newest counts samples. With counts 0 the list empties and the machine
            // is removed at the first check.
            if (previousPositions.Count > counts)
                previousPositions.RemoveAt(0);

            if (previousPositions.Count >= counts)
            {
                foreach (var prevPos in previousPositions)
                {
                    // Any sample farther than the radius from the current position means the
                    // machine has moved, so it is kept.
                    if ((pos - prevPos).sqrMagnitude > respawnDistance)
                        return;
                }

                RemoveMachine();
            }
        }

        void RemoveMachine()
        {
            RemovalHandler.DespawnAI(mind);

            // Destroys only this component, not its GameObject.
            Destroy(this);
        }

        List<Vector3> previousPositions = new List<Vector3>();

        Transform _spawnPos;
        MachineRemover _removalHandler;

        float _livingTime;
        float _checkTime = 1f;
        float _respawnAfterStuckTime;
        float _respawnDistanceSquare;

        AIMind _mind;
     }
}
