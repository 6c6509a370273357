/*
 * Unity component that hands all of its behaviour to an ImpactSource engine, built once injection
 * has filled in every service property below. Those services and the audio loop name go into the
 * engine's constructor. Start passes this component itself to the engine. After that, the physics
 * step, collision and trigger callbacks, level-ups and upgrades are forwarded unchanged. The
 * public fields at the end are inspector settings that this class never reads itself.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	public class CubeTeslaRam : MonoBehaviour, IInjectionAware, IOverclockerLeveling, IUpgradeable
	{
		void IInjectionAware.OnDependenciesInjected()
		{
			// The engine is built here because every injected property must be set by now.
			// audioLoop is read at this moment, since its field initializer runs when the
			// component is constructed.
			SetEngine(new ImpactSource(Machines, Status, Actors, Bodies, Players, DamageService, CommandBuilder, ObjectPoolService, WeaponFire, UpgradeService, ScoreService, Buffs, audioLoop));
		}

		[Inject]
		internal PlayerSceneRegistry Players { private get; set; }

		[Inject]
		internal IPlayerBodyProvider Bodies { private get; set; }

		[Inject]
		internal BaseStatus Status { private get; set; }

		[Inject]
		internal ActorIndexer Actors { private get; set; }

		[Inject]
		internal TargetEntryCache Machines { private get; set; }

		[Inject]
		internal IDamageService DamageService { private get; set; }

		[Inject]
		internal IObjectBuilder CommandBuilder { private get; set; }

		[Inject]
		internal GameObjectPool ObjectPoolService { private get; set; }

		[Inject]
		internal WeaponFireController WeaponFire { private get; set; }

		[Inject]
		internal IScoreService ScoreService { private get; set; }

		[Inject]
		internal IUpgradeService UpgradeService { private get; set; }

		[Inject]
		internal IBuffsReceiver Buffs { private get; set; }

		internal ImpactSource GetEngine()
		{
			return _engine;
		}

		private void SetEngine(ImpactSource engine)
		{
			_engine = engine;
		}

		private void Start()
		{
            _engine.Start(this);
		}

        public void LevelUp(OverclockerLevelData data)
        {
            _engine.LevelUp(data);
        }

		private void OnEnable()
		{
            // These three callbacks are guarded because they may arrive while no engine has been
            // built yet. The other forwarders assume one exists.
            if(_engine != null)
                _engine.OnEnable();
		}

		private void OnDisable()
		{
            if(_engine != null)
                _engine.OnDisable();
		}

        private void OnDestroy()
        {
            if (_engine != null)
                _engine.OnDestroy();
        }

		private void FixedUpdate()
		{
            _engine.FixedUpdate();
		}

		private void OnCollisionEnter(Collision collision)
		{
            _engine.OnCollisionEnter(collision);
		}

		private void OnCollisionExit(Collision collision)
		{
            _engine.OnCollisionExit(collision);
		}

		private void OnCollisionStay(Collision collision)
		{
            _engine.OnCollisionStay(collision);
		}

		private void OnTriggerEnter(Collider collider)
		{
            _engine.OnTriggerEnter(collider);
		}

		private void OnTriggerExit(Collider collider)
		{
            _engine.OnTriggerExit(collider);
		}

		private void OnTriggerStay(Collider collider)
		{
			_engine.OnTriggerStay(collider);
		}

        /// <summary>
        /// Assigned only through SetEngine during injection, and read by every forwarding method in
        /// this class.
        /// </summary>
        private ImpactSource _engine;

		public void Upgrade(float ratio)
		{
			_engine.Upgrade(ratio);
		}

		/// <summary>
		/// These tuning values are not used anywhere in this class. The engine receives this
		/// component in Start.
		/// </summary>
		public int damage = 500;
		public float DamageRatioConducted;
		public float forceMagnitude = 150f;
		public float DamageRatioPassedToChassis = 0.3f;
		public float ProtoniumDamageScale = 1f;

		public TeslaRamEffects effects;
		public Animation animation;
		public TeslaRamRenderers renderers;
		public TeslaRamColliders colliders;
		public float[] healthPercents;

		/// <summary>
		/// The value is copied into the engine when it is constructed. Reassigning this field later
		/// leaves the existing engine's copy unchanged.
		/// </summary>
		public string audioLoop = StringDecoder.GetString(28930379);
	}
}
