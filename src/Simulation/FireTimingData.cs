/*
 * Copies inspector-set weapon timing values into static settings classes when the component
 * starts. These cover the laser, plasma and rail fire periods, the plasma flam period, rail reload
 * durations and fire delay, zoomed fields of view and accuracy recovery times. Each value is
 * pushed once from Start, so later inspector edits do not reach the settings until
 * SetDefaultValues runs again.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	public sealed class FireTimingData : MonoBehaviour
	{
        [Inject]
        internal MachineTracker TimingBinding { private get; set; }


        public float[]          groupFirePeriod = new float[] { 0.5f, 0.385f, 0.31f, 0.258f, 0.2f };

		public float[]          plasmaFirePeriod = new float[] { 2f, 3.6f, 4.86f, 5.832f, 6.56f, 7.08f };
		public float            plasmaFlamFirePeriod = 0.015f;

		public float[]          railFirePeriod = new float[] { 20f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
		public float[]          railReloadDuration = new float[] { 8f, 12f, 15f, 17.5f, 19f, 20f };
		public float            railFireDelay = 0.5f;

		public float            accuracyNonRecoverTime = 0.2f;
		public float            accuracyDecayTime = 0.1f;

		public float            laserCannonZoomedFoV = 60.0f;
		public float            plasmaCannonZoomedFoV = 45.0f;
		public float            railGunZoomedFov = 15.0f;

		public void Start()
		{
			SetDefaultValues();
		}

        /// <summary>
        /// Every target is a static class, so the values set here are shared. If several
        /// FireTimingData components start, the last one to do so decides the settings for
        /// everything that reads them.
        /// </summary>
        private void SetDefaultValues()
        {
            GunTimingSettings.SetFirePeriod(groupFirePeriod);
            GunTimingSettings.zoomedFoV = laserCannonZoomedFoV;

            PlasmaTimingSettings.SetFlamFirePeriod(plasmaFlamFirePeriod);
            PlasmaTimingSettings.SetFirePeriod(plasmaFirePeriod);
            PlasmaTimingSettings.zoomedFoV = plasmaCannonZoomedFoV;

            RailTimingSettings.SetFirePeriod(railFirePeriod);
            RailTimingSettings.SetReloadDuration(railReloadDuration);
            RailTimingSettings.zoomedFoV = railGunZoomedFov;
            RailTimingSettings.SetFireDelay(railFireDelay);

            AccuracySettings.nonRecoverTime = accuracyNonRecoverTime;
            AccuracySettings.decayTime = accuracyDecayTime;
        }
	}
}
