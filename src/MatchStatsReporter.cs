/// <summary>
/// Reports per-game destruction ratios to analytics, but only for the first trackedGameLimit games
/// fetched from the server.
/// </summary>
internal sealed class MatchStatsReporter : IInjectionAware, Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization {
	private int opponentDestroyedCount;
	private int playerDestroyedCount;
	private int playedGames;
	private int trackedGameLimit;
	private EventBus eventBus;
	private BaseStatus baseStatus;
	private IAttackStateEvents attackStateEvents;
	private Svelto.ServiceLayer.IServiceRequestFactory serviceRequestFactory;
	void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized() {
		// Both counts are zeroed first. If the request fails, the limit stays 0 and nothing is
		// reported.
		this.playedGames = 0;
		this.trackedGameLimit = 0;
		StatsRequest statsRequest = this.ServiceRequestFactory.Create<StatsRequest>();
		statsRequest.HandleAnswer();
		statsRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<StatsAnswer>(delegate(StatsAnswer answer) {
			this.playedGames = answer.PlayedGames;
			this.trackedGameLimit = answer.TrackedGames;
		}, delegate(Svelto.ServiceLayer.ServiceBehaviour behaviour) {
			ErrorReporter.Report(StringDecoder.GetString(28930749), StringDecoder.GetString(28930778), null, null);
			Utility.Console.LogWarning(new string[] {
				StringDecoder.GetString(28930872)
			});
		}));
		statsRequest.Execute();
	}
	void IInjectionAware.OnDependenciesInjected() {
		this.RoundEventBus.AddPlayerDestroyedListener(this.OnPlayerDestroyed);
		this.RoundEventBus.AddMachineDestroyedListener(this.OnMachineDestroyed);
		this.MatchEvents.OnRoundEnded(this.ReportRoundEnd);
	}
	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
		this.RoundEventBus.RemovePlayerDestroyedListener(this.OnPlayerDestroyed);
		this.RoundEventBus.RemoveMachineDestroyedListener(this.OnMachineDestroyed);
		this.MatchEvents.StopListenToRoundEnded(this.ReportRoundEnd);
	}
	
	[Svelto.IoC.Inject]
	internal EventBus RoundEventBus {
		private get {
			return this.eventBus;
		}
		set {
			this.eventBus = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal BaseStatus PlayerStateChecker {
		private get {
			return this.baseStatus;
		}
		set {
			this.baseStatus = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal IAttackStateEvents MatchEvents {
		private get {
			return this.attackStateEvents;
		}
		set {
			this.attackStateEvents = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory {
		private get {
			return this.serviceRequestFactory;
		}
		set {
			this.serviceRequestFactory = value;
		}
	}
	public void ReportRoundEnd(bool won) {
		// Score is the percentage of destructions that were opponents. With 3 opponents and 1
		// player destroyed: 3/4 → 75. With no destructions at all the score is 50, and with only
		// player losses it is 0.
		int score = 100;
		if (this.opponentDestroyedCount == 0) {
			if (this.playerDestroyedCount == 0) {
				score = 50;
			} else {
				score = 0;
			}
		} else {
			float destructions = this.opponentDestroyedCount + this.playerDestroyedCount;
			score = (int)(this.opponentDestroyedCount / destructions * 100f);
		}
		// The game being reported is playedGames+1, and it counts only while it stays within the
		// limit. playedGames is never incremented here, and the destruction counts are not reset.
		if (this.playedGames + 1 <= this.trackedGameLimit) {
			string mode = GameModeProvider.GetGameModeType().ToString();
			Utility.Console.Log(new string[] {
				StringDecoder.GetString(28930681) + mode + StringDecoder.GetString(28889642) + (this.playedGames + 1) + StringDecoder.GetString(28889642) + score
			});
			AnalyticsTracker.TrackMatchStats(mode, this.playedGames + 1, score);
		}
	}
	private void OnPlayerDestroyed() {
		this.playerDestroyedCount++;
	}
	private void OnMachineDestroyed(int victimId, int shooterId) {
		// A victim that is not the local player counts as an opponent destroyed.
		if (!this.PlayerStateChecker.IsLocalPlayer(TargetType.Player, victimId)) {
			this.opponentDestroyedCount++;
			return;
		}
		this.playerDestroyedCount++;
	}
}
