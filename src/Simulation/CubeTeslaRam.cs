using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// Passes lifecycle, collision, trigger, level-up and upgrade calls to an ImpactSource that is
	/// built only once dependencies are injected.
	/// </summary>
	public class CubeTeslaRam : MonoBehaviour, IInjectionAware, IOverclockerLeveling, IUpgradeable
	{
		/// <summary>
		/// Field initializers such as audioLoop have already run here, so their values are ready to
		/// pass into the engine.
		/// </summary>
		void IInjectionAware.OnDependenciesInjected()
		{
			SetEngine(new ImpactSource(PhysicsService, TimeSource, TargetTracker, Factory, SystemAd, DamageService, EffectService, ObjectPoolService, AudioService, UpgradeService, ScoreService, InputService, audioLoop));
		}

		[Inject]
		internal PlayerSceneRegistry SystemAd { private get; set; }

		[Inject]
		internal IPlayerBodyProvider Factory { private get; set; }

		[Inject]
		internal BaseStatus TimeSource { private get; set; }

		[Inject]
		internal ActorIndexer TargetTracker { private get; set; }

		[Inject]
		internal TargetEntryCache PhysicsService { private get; set; }

		[Inject]
		internal IDamageService DamageService { private get; set; }

		[Inject]
		internal IObjectBuilder EffectService { private get; set; }

		[Inject]
		internal GameObjectPool ObjectPoolService { private get; set; }

		[Inject]
		internal WeaponFireController AudioService { private get; set; }

		[Inject]
		internal IScoreService ScoreService { private get; set; }

		[Inject]
		internal IUpgradeService UpgradeService { private get; set; }

		[Inject]
		internal IBuffsReceiver InputService { private get; set; }

		internal ImpactSource GetEngine()
		{
			return _entityView;
		}

		private void SetEngine(ImpactSource engine)
		{
			_entityView = engine;
		}

		/// <summary>
		/// Start, FixedUpdate and the collision and trigger handlers call the engine without a null
		/// check, so they rely on injection having run first.
		/// </summary>
		private void Start()
		{
            _entityView.Start(this);
		}

        public void LevelUp(OverclockerLevelData data)
        {
            _entityView.LevelUp(data);
        }

		/// <summary>
		/// OnEnable, OnDisable and OnDestroy check for null because they can run before injection
		/// has created the engine.
		/// </summary>
		private void OnEnable()
		{
            if(_entityView != null)
                _entityView.OnEnable();
		}

		private void OnDisable()
		{
            if(_entityView != null)
                _entityView.OnDisable();
		}

        private void OnDestroy()
        {
            if (_entityView != null)
                _entityView.OnDestroy();
        }

		private void FixedUpdate()
		{
            _entityView.FixedUpdate();
		}

		private void OnCollisionEnter(Collision collision)
		{
            _entityView.OnCollisionEnter(collision);
		}

		private void OnCollisionExit(Collision collision)
		{
            _entityView.OnCollisionExit(collision);
		}

		private void OnCollisionStay(Collision collision)
		{
            _entityView.OnCollisionStay(collision);
		}

		private void OnTriggerEnter(Collider collider)
		{
            _entityView.OnTriggerEnter(collider);
		}

		private void OnTriggerExit(Collider collider)
		{
            _entityView.OnTriggerExit(collider);
		}

		private void OnTriggerStay(Collider collider)
		{
			_entityView.OnTriggerStay(collider);
		}

        private ImpactSource _entityView;

		public void Upgrade(float ratio)
		{
			_entityView.Upgrade(ratio);
		}

		/// <summary>
		/// The engine receives this component in Start, so it can read these inspector values.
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

		public string audioLoop = StringDecoder.GetString(28930379);
	}
}
