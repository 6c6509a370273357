internal sealed class TeamBaseAttackAudio : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization {
    private float lastPlayTime;

    private EventBus eventRegistry;

    private BaseStatus teamBaseStatus;

    private IObjectBuilder commandBuilder;

    public TeamBaseAttackAudio() {
    }
    /// <summary>
    /// Subscribes on framework initialisation and unsubscribes on destruction. Removal works
    /// because delegates on the same instance and method compare equal.
    /// </summary>
    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized() {
        this.EventRegistry.AddHitListener(new System.Action<int, int, Svelto.DataStructures.FasterList<BuffEntity>>(this.OnTargetHit));
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
        this.EventRegistry.RemoveHitListener(new System.Action<int, int, Svelto.DataStructures.FasterList<BuffEntity>>(this.OnTargetHit));
    }
    [Svelto.IoC.Inject]
    public EventBus EventRegistry {
        private get {
            return this.eventRegistry;
        }
        set {
            this.eventRegistry = value;
        }
    }
    [Svelto.IoC.Inject]
    public BaseStatus TeamBaseStatus {
        private get {
            return this.teamBaseStatus;
        }
        set {
            this.teamBaseStatus = value;
        }
    }
    [Svelto.IoC.Inject]
    public IObjectBuilder CommandBuilder {
        private get {
            return this.commandBuilder;
        }
        set {
            this.commandBuilder = value;
        }
    }
    /// <summary>
    /// Only hits on a team base trigger the alert. The other arguments are ignored.
    /// </summary>
    private void OnTargetHit(int targetType, int index, Svelto.DataStructures.FasterList<BuffEntity> rangeData) {
        if (!this.TeamBaseStatus.IsTeamBase(index)) {
            return;
        }
        this.PlaySound(AudioFabricGameEvents.TeamBaseUnderAttack);
    }

    private void PlaySound(AudioFabricGameEvents sound) {
        // Throttles the alert to at most once every 10 seconds. A hit at exactly 10 seconds after
        // the last one is still suppressed.
        float num = UnityEngine.Time.time - this.lastPlayTime;
        if (num <= 10f) {
            return;
        }
        this.lastPlayTime = UnityEngine.Time.time;
        // Sound is used as an index into StringEvents, so the enum values must stay aligned with
        // that array.
        this.CommandBuilder.Build<PlayAudioCommand>().Inject(AudioFabricEvent.StringEvents[(int) sound]).Execute();
    }
}
