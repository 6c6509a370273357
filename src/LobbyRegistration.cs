using PlayerIOClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

/// <summary>
/// Client-side lobby queue registration: tracks a RegistrationState, reacts to lobby messages by
/// type, and on a match start loads data bundles, forwards match data to services and enters the
/// game.
/// </summary>
internal sealed class LobbyRegistration : IInjectionAware, IWaitForFrameworkDestruction
{
	public Action<int, int> PlayerStatsChanged = delegate { };

	public Action<bool> RegistrationStateChanged = delegate { };

	/// <summary>
	/// Maps each PlayerAddResult to a localization key; a result missing from this table makes
	/// GetPlayerAddResultText throw KeyNotFoundException.
	/// </summary>
	private Dictionary<PlayerAddResult, string> _playerAddResultKeys = new Dictionary<PlayerAddResult, string>
	{
		{ PlayerAddResult.Success, string.Empty },
		{ PlayerAddResult.Invalid, StringDecoder.GetString(28840476) },
		{ PlayerAddResult.GarageInvalid, StringDecoder.GetString(28840508) },
		{ PlayerAddResult.PlatoonRequirementsInvalid, StringDecoder.GetString(28840538) },
		{ PlayerAddResult.RankTooLow, StringDecoder.GetString(28840599) },
		{ PlayerAddResult.MegabotCpuTooLow, StringDecoder.GetString(28840624) },
		{ PlayerAddResult.MegabotCannotPlatoon, StringDecoder.GetString(28840667) },
		{ PlayerAddResult.MegabotNotAllowed, StringDecoder.GetString(28840718) },
		{ PlayerAddResult.PlatoonNotAllowed, StringDecoder.GetString(28840752) },
		{ PlayerAddResult.PlayerLevelTooLow, StringDecoder.GetString(28840794) }
	};

	/// <summary>
	/// Static, so the bundle set is shared by every instance and replaced wholesale on each match
	/// start.
	/// </summary>
	private static Dictionary<string, DataBundle> _bundles = new Dictionary<string, DataBundle>();

	/// <summary>
	/// DateTime.MinValue means "no server time received"; the logout watcher reports only when a
	/// time has arrived.
	/// </summary>
	private static DateTime _serverTime = DateTime.MinValue;

	private LobbyConnection _connection;

	private float _retryDelay = 1f;

	private bool _leaveRequested;

	private float _logoutTimeout = 60f;

	private ITaskRoutine _logoutWatcher;

	private RegistrationState _state = RegistrationState.Deregistered;

	private bool _gameStarted;

	/// <summary>
	/// Seeded with an empty delegate so it can be invoked without a null check; _disconnected and
	/// _connected are not, and are null-checked before use.
	/// </summary>
	private Action _deregistered = delegate { };

	private Action<long> _blocked = delegate { };

	private Action _disconnected;

	private Action _connected;

	/// <summary>
	/// Synchronized locks on this instance, so listener add and remove calls from other threads do
	/// not race on the delegate field.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddDeregisteredListener(Action listener)
	{
		_deregistered += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveDeregisteredListener(Action listener)
	{
		_deregistered -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddBlockedListener(Action<long> listener)
	{
		_blocked += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveBlockedListener(Action<long> listener)
	{
		_blocked -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddDisconnectedListener(Action listener)
	{
		_disconnected += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveDisconnectedListener(Action listener)
	{
		_disconnected -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddConnectedListener(Action listener)
	{
		_connected += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveConnectedListener(Action listener)
	{
		_connected -= listener;
	}

	void IInjectionAware.OnDependenciesInjected()
	{
		// Publishes this instance to the status model once injection is done; properties are not
		// usable before this point.
		LobbyStatus.Registration = this;
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		StopLogoutWatcher();
		RemoveConnectionListeners();
	}

	[Inject]
	public IServiceRequestFactory ServiceHost
	{
		private get;
		set;
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get;
		set;
	}

	[Inject]
	public GameDataRepository GameDataStore
	{
		private get;
		set;
	}

	[Inject]
	public PlayerProfileRepository PlayerProfileStore
	{
		private get;
		set;
	}

	[Inject]
	internal Mothership.GameModeSelector PlayerSession
	{
		private get;
		set;
	}

	[Inject]
	public IObjectBuilder SceneBuilder
	{
		private get;
		set;
	}

	[Inject]
	public LobbyStatusModel LobbyStatus
	{
		private get;
		set;
	}

	[Inject]
	public NetworkBridgeService NetworkBridge
	{
		private get;
		set;
	}

	[Inject]
	public GuiScreenManager GuiManager
	{
		private get;
		set;
	}

	[Inject]
	public TelemetryClient TelemetryService
	{
		private get;
		set;
	}

	[Inject]
	public SessionReportService SessionReporter
	{
		private get;
		set;
	}

	[Inject]
	internal ViewStateService MessageBus
	{
		private get;
		set;
	}

	[Inject]
	internal IServiceRequestFactory LobbyRequestFactory
	{
		private get;
		set;
	}

	[Inject]
	internal GameObjectFactory GameObjects
	{
		private get;
		set;
	}

	private void OnMessageReceived(object sender, Message message)
	{
		// Comparing to null via the overloaded operator; if it holds, the handler detaches itself
		// so no further messages arrive.
		if (this == null)
		{
			RemoveConnectionListeners();
			Utility.Console.LogException(new Exception(StringDecoder.GetString(28840844)));
			return;
		}

		string type = message.Type;

		if (type == StringDecoder.GetString(28840856))
		{
			DateTime serverTime = SessionReportService.ParseServerTime(message.GetString(0u));
			_serverTime = serverTime;
		}
		else if (type == StringDecoder.GetString(28840881))
		{
			Utility.Console.Log(StringDecoder.GetString(28840065));
			LobbyStatus.NotifyRegistered();
			_state = RegistrationState.Registered;
			// A leave request made while registration was pending is honoured as soon as the
			// server confirms it.
			if (_leaveRequested)
			{
				Deregister();
			}
			RegistrationStateChanged(true);
			// Stop before start so only one watcher runs and the stored server time is reset for
			// the new registration.
			StopLogoutWatcher();
			StartLogoutWatcher();
		}
		else if (type == StringDecoder.GetString(28840896))
		{
			Utility.Console.Log(StringDecoder.GetString(28840099));
			// A leave asked for while connecting ends the session instead of registering.
			if (_leaveRequested)
			{
				SendStopSession();
				return;
			}
			RequestRegistration();
			LobbyStatus.SetStatus(LobbyStatusModel.LobbyState.RegistrationRequestSent);
		}
		else if (type == StringDecoder.GetString(28840925))
		{
			Utility.Console.Log(StringDecoder.GetString(28840099));
			bool forceWarning = message.GetBoolean(0u);
			// The warning is shown only the first time (no stored key) or when the server forces
			// it; otherwise registration is retried directly.
			if (!PlayerPrefs.HasKey(StringDecoder.GetString(28898969)) || forceWarning)
			{
				PlayerPrefs.SetInt(StringDecoder.GetString(28898969), 0);
				ShowAfkWarning();
				LobbyStatus.SetStatus(LobbyStatusModel.LobbyState.ShowingAFKWarning);
			}
			else
			{
				LobbyStatus.SetStatus(LobbyStatusModel.LobbyState.RegistrationRequestSent);
				RequestRegistration();
			}
		}
		else if (type == StringDecoder.GetString(28840947))
		{
			Utility.Console.Log(StringDecoder.GetString(28840128));
			long blockTime = message.GetLong(0u);
			LobbyStatus.SetStatus(LobbyStatusModel.LobbyState.WaitingForBlockTimeCompletionDueToAFK);
			_state = RegistrationState.Blocked;
			_blocked(blockTime);
		}
		else if (type == StringDecoder.GetString(28839938))
		{
			// Queue info arriving while not registered is ignored.
			if (_state == RegistrationState.Registered)
			{
				UpdateQueueInfo(message);
			}
		}
		else if (type == StringDecoder.GetString(28839962))
		{
			Utility.Console.Log(StringDecoder.GetString(28840167));
			CloseLobbyWindow();
			_state = RegistrationState.Deregistered;
			StopLogoutWatcher();
			RegistrationStateChanged(false);
			_deregistered();
		}
		else if (type == StringDecoder.GetString(28839991))
		{
			StopLogoutWatcher();
			RegistrationStateChanged(false);
			_deregistered();
			// The error text comes straight from the message; dismissing the error reopens the
			// battle countdown screen.
			LobbyStatus.ShowError(ErrorCode2.LOBBY_LOGON_GENERIC, message.GetString(0u), delegate
			{
				GuiManager.ApplyInput(GuiScreens.BattleCountdown, GuiInputType.Show);
			});
			_state = RegistrationState.Deregistered;
			CloseLobbyWindow();
		}
		else if (type == StringDecoder.GetString(28839995))
		{
			StopLogoutWatcher();
			RegistrationStateChanged(false);
			_deregistered();
			// Raw uint from the server; a value without an entry in _playerAddResultKeys throws
			// when looked up.
			PlayerAddResult playerResult = (PlayerAddResult)message.GetUInt(0u);
			string resultText = GetPlayerAddResultText(playerResult);
			LobbyStatus.ShowError(ErrorCode2.LOBBY_LOGON_GENERIC, resultText, delegate
			{
				GuiManager.ApplyInput(GuiScreens.BattleCountdown, GuiInputType.Show);
			});
			_state = RegistrationState.Deregistered;
			CloseLobbyWindow();
		}
		else if (type == StringDecoder.GetString(28840019))
		{
			PlayerStatsChanged(message.GetInt(0u), message.GetInt(1u));
		}
		else if (type == StringDecoder.GetString(28840042))
		{
			// A match start is accepted only when the status model allows entering a game.
			if (LobbyStatus.CanEnterGame())
			{
				StartMatch(message);
			}
		}
	}

	public void StartMatch(Message message)
	{
		// Guards against a repeated match-start message starting a second load.
		if (_state == RegistrationState.EnteringGame)
		{
			return;
		}

		_state = RegistrationState.EnteringGame;
		CloseLobbyWindow();

		// Message layout: address, name, slots, bundle count at 0–3, then bundleCount byte arrays
		// from index 4, then match fields. With 2 bundles, match fields start at 4 + 2 = 6.
		uint readOffset = 0u;
		string serverAddress = message.GetString(readOffset++);
		string serverName = message.GetString(readOffset++);
		int slots = message.GetInt(readOffset++);
		int bundleCount = message.GetInt(readOffset++);

		LoadBundles(message, bundleCount, delegate
		{
			OnBundlesLoaded(message, readOffset, serverAddress, serverName, slots, bundleCount);
		});
	}

	private void OnBundlesLoaded(Message message, uint offset, string serverAddress, string serverName, int slots, int bundleCount)
	{
		Utility.Console.Log(StringDecoder.GetString(28840195));
		TextFormatter.Reset();
		BodySyncPacket.ResetTimers();

		// Skips past the bundle byte arrays read by LoadBundles, which assumes they start at index
		// 4.
		uint index = offset + (uint)bundleCount;
		bool matchFlag = message.GetBoolean(index++);
		GameModeType gameMode = (GameModeType)message.GetUInt(index++);
		uint matchMask = message.GetUInt(index++);
		byte[] matchPayload = message.GetByteArray(index++);
		byte[] extraPayload = message.GetByteArray(index++);
		string matchId = message.GetString(index++);
		int propertyCount = message.GetInt(index++);

		Dictionary<string, string> properties = new Dictionary<string, string>();
		// Key/value pairs follow in alternating order; a duplicate key throws ArgumentException
		// from Dictionary.Add.
		for (int i = 0; i < propertyCount; i++)
		{
			string key = message.GetString(index++);
			string value = message.GetString(index++);
			properties.Add(key, value);
		}

		// Added after the server pairs, so a server-sent key with the same name makes this Add
		// throw.
		properties.Add(StringDecoder.GetString(28840229), DateTime.UtcNow.ToString());

		SendMatchProperties(properties);
		SendPayload(matchPayload);
		SendExtraPayload(extraPayload);
		SendMatchMask(matchMask);
		SendMatchId(matchId);
		// Runs after the Send calls are issued, not after they answer; those requests only report
		// failures.
		EnterGame(serverName, slots, serverAddress, matchFlag, gameMode, matchMask, matchPayload);
	}

	private void StopLogoutWatcher()
	{
		// Clearing the server time here means a restarted watcher reports only after a new time
		// message.
		_serverTime = DateTime.MinValue;
		if (_logoutWatcher != null)
		{
			_logoutWatcher.Stop();
			_logoutWatcher = null;
		}
	}

	private void StartLogoutWatcher()
	{
		_logoutWatcher = TaskRunner.Instance.AllocateNewTask().Start(WatchLogoutTimeout(_connection), true);
	}

	private void LoadBundles(Message message, int bundleCount, Action onComplete)
	{
		TextFormatter.ClearBundles();
		_bundles.Clear();

		ParallelTaskCollection bundleRequests = new ParallelTaskCollection();
		for (int i = 0; i < bundleCount; i++)
		{
			// Bundles begin at message index 4 regardless of the caller's offset, matching the
			// four header fields read in StartMatch.
			DataBundle bundle = new DataBundle(message.GetByteArray((uint)(i + 4)));
			TextFormatter.AddBundle(bundle);
			// Keyed by upper-cased name, so two bundles whose names differ only in case overwrite
			// each other.
			_bundles[bundle.GetName().ToUpper()] = bundle;
			// A failed bundle load also calls onComplete, so the match proceeds with that bundle's
			// Data unset.
			bundleRequests.Add(CreateBundleRequest(bundle.GetName(), Convert.ToUInt32(bundle.Version), bundle, delegate
			{
				onComplete();
			}));
		}

		StoreBundlesRequest storeRequest = ServiceHost.Create<StoreBundlesRequest, Dictionary<string, DataBundle>>(_bundles);
		storeRequest.Execute();

		// Subscribed after the loop; with zero bundles the empty collection completes and
		// onComplete runs once.
		bundleRequests.onComplete += onComplete;
		TaskRunner.Instance.Run(bundleRequests.GetEnumerator(), true);
	}

	private ITask CreateBundleRequest(string name, uint version, DataBundle bundle, Action<ServiceBehaviour> onFailed)
	{
		LoadBundleRequest request = RequestFactory.Create<LoadBundleRequest, BundleKey>(new BundleKey(name, version));
		// The answer writes the downloaded bytes into the DataBundle already registered in
		// _bundles and TextFormatter.
		request.SetAnswer(new ServiceAnswer<byte[]>(delegate (byte[] data)
		{
			bundle.Data = data;
		}, onFailed));
		return request;
	}

	private void SendPayload(byte[] payload)
	{
		IPayloadRequest request = ServiceHost.Create<IPayloadRequest, byte[]>(payload);
		request.SetAnswer(new ServiceAnswer(delegate (ServiceBehaviour behaviour)
		{
			ErrorWindow.ShowStandardErrorWindow(behaviour);
		}));
		request.Execute();
	}

	private void SendExtraPayload(byte[] payload)
	{
		PayloadBytesRequest request = ServiceHost.Create<PayloadBytesRequest, byte[]>(payload);
		request.SetAnswer(new ServiceAnswer(OnExtraPayloadFailed));
		request.Execute();
	}

	private void SendMatchMask(uint mask)
	{
		MaskRequest request = ServiceHost.Create<MaskRequest, uint>(mask);
		request.SetAnswer(new ServiceAnswer(OnMatchMaskFailed));
		request.Execute();
	}

	private void SendMatchId(string matchId)
	{
		IdentifierRequest request = ServiceHost.Create<IdentifierRequest, string>(matchId);
		request.SetAnswer(new ServiceAnswer(OnRequestFailed));
		request.Execute();
	}

	private void SendMatchProperties(Dictionary<string, string> properties)
	{
		MatchPropertiesRequest request = ServiceHost.Create<MatchPropertiesRequest, Dictionary<string, string>>(properties);
		request.SetAnswer(new ServiceAnswer(OnRequestFailed));
		request.Execute();
	}

	private void OnExtraPayloadFailed(ServiceBehaviour behaviour)
	{
		ErrorWindow.ShowStandardErrorWindow(behaviour);
	}

	private void OnMatchMaskFailed(ServiceBehaviour behaviour)
	{
		ErrorWindow.ShowStandardErrorWindow(behaviour);
	}

	private void OnRequestFailed(ServiceBehaviour behaviour)
	{
		ErrorWindow.ShowStandardErrorWindow(behaviour);
	}

	private void UpdateQueueInfo(Message message)
	{
		int first = message.GetInt(0u);
		int second = message.GetInt(1u);
		int third = message.GetInt(2u);
		LobbyStatus.UpdateQueueInfo(first, second, third);
	}

	public void CloseLobbyWindow()
	{
		Utility.Console.Log(StringDecoder.GetString(28840258));
		LobbyClient.GetInstance().Close();
	}

	private void ConnectToLobby()
	{
		Utility.Console.Log(StringDecoder.GetString(28840291) + _state);
		Dictionary<string, string> authArgs = new Dictionary<string, string>();
		// The anti-cheat user token is sent base64-encoded as an auth argument on every connect.
		authArgs[StringDecoder.GetString(28840324)] = Convert.ToBase64String(EasyAntiCheatClient.GetUserToken());
		Utility.Console.Log(StringDecoder.GetString(28840341));
		LobbyClient.GetInstance().Connect(authArgs, SessionReporter, delegate (LobbyConnection connection)
		{
			OnConnected(connection);
		}, delegate (Exception exception, bool flag)
		{
			ErrorReporter.Report(exception.Message, string.Empty, exception.StackTrace, null);
			// Any connection failure reports the exception and retries after _retryDelay.
			ScheduleReconnect();
		});
	}

	private void OnConnected(LobbyConnection connection)
	{
		Utility.Console.Log(StringDecoder.GetString(28840352));
		_connection = connection;
		AddConnectionListeners();
		// First message after connecting; listeners are attached beforehand so the reply is not
		// missed.
		connection.Send(StringDecoder.GetString(28840399), new object[0]);
		if (_connected != null)
		{
			_connected();
		}
	}

	private void OnDisconnected(object sender, string reason)
	{
		RemoveConnectionListeners();
		Utility.Console.LogError(StringDecoder.GetString(28840410) + reason);
		_connection = null;
		StopLogoutWatcher();
		if (_disconnected != null)
		{
			_disconnected();
		}
		// Only a registered or registering state reconnects; entering a game or being blocked does
		// not.
		if (_state == RegistrationState.Registered || _state == RegistrationState.Registering)
		{
			_state = RegistrationState.Deregistered;
			ScheduleReconnect();
		}
	}

	private void AddConnectionListeners()
	{
		_connection.AddDisconnectListener(OnDisconnected);
		_connection.AddMessageListener(OnMessageReceived);
	}

	private void RemoveConnectionListeners()
	{
		if (_connection != null)
		{
			_connection.RemoveMessageListener(OnMessageReceived);
			_connection.RemoveDisconnectListener(OnDisconnected);
		}
	}

	/// <summary>
	/// Polls Time.time each frame instead of sleeping; skips reconnecting if a game has started
	/// meanwhile.
	/// </summary>
	private IEnumerator RetryAfter(float waitSeconds, float startTime)
	{
		while (Time.time - startTime < waitSeconds)
		{
			yield return null;
		}

		if (!_gameStarted)
		{
			ConnectToLobby();
		}
	}

	private void ScheduleReconnect()
	{
		Utility.Console.Log(StringDecoder.GetString(28840442));
		// Pushed to the main thread because Time.time and the task runner are read from Unity's
		// main thread.
		MainThreadCaller.Instance.PushAction(delegate
		{
			TaskRunner.Instance.Run(RetryAfter(_retryDelay, Time.time), true);
		});
	}

	public void RequestRegistration()
	{
		LobbyStatus.SetStatus(LobbyStatusModel.LobbyState.RegistrationRequestSent);
		Utility.Console.Log(StringDecoder.GetString(28839443) + PlayerSession.GetQueueType().ToString());
		// A fresh registration request cancels any earlier leave request.
		_leaveRequested = false;
		// Already registered or registering: no second request is sent.
		if (IsRegistering())
		{
			return;
		}
		if (IsConnected())
		{
			CheckAndRegister();
		}
		else
		{
			ConnectToLobby();
		}
	}

	public void RequestStopSession()
	{
		Utility.Console.Log(StringDecoder.GetString(28839470));
		// Kept so that a session reconnected to send it ends rather than registers.
		_leaveRequested = true;
		SendStopSession();
	}

	public void RequestStopWatching()
	{
		Utility.Console.Log(StringDecoder.GetString(28839470));
		SendStopWatching();
	}

	private void ShowAfkWarning()
	{
		SceneBuilder.Build<ShowAfkWarningCommand>().Execute();
	}

	private void SendRegistrationRequest()
	{
		if (IsConnected() && _connection != null)
		{
			Utility.Console.Log(StringDecoder.GetString(28839510));
			Message request = Message.Create(StringDecoder.GetString(28839543));
			request.Add((uint)PlayerSession.GetQueueType());
			// Sending waits for machine data; if absent, the request carries only the queue type.
			LoadMachineData(delegate (MachineData machineData)
			{
				if (machineData.IsInPlatoon())
				{
					request.Add(EnsurePrefix(machineData.GetPlatoonId()));
					request.Add(machineData.GetMemberCount());
				}
				_connection.Send(request);
			});
		}
		else
		{
			Utility.Console.Log(StringDecoder.GetString(28839554));
		}
	}

	private void SendStopSession()
	{
		if (IsConnected() && _connection != null)
		{
			Utility.Console.Log(StringDecoder.GetString(28839604));
			Message request = Message.Create(StringDecoder.GetString(28839644));
			_connection.Send(request);
		}
		else
		{
			Utility.Console.Log(StringDecoder.GetString(28839667));
			ConnectToLobby();
		}
	}

	private void SendStopWatching()
	{
		if (IsConnected() && _connection != null)
		{
			Utility.Console.Log(StringDecoder.GetString(28839604));
			Message request = Message.Create(StringDecoder.GetString(28839764));
			_connection.Send(request);
		}
		else
		{
			Utility.Console.Log(StringDecoder.GetString(28839790));
			ConnectToLobby();
		}
	}

	private void LoadMachineData(Action<MachineData> onLoaded)
	{
		LobbyRequestFactory.Create<LoadMachineDataRequest>().SetAnswer(new ServiceAnswer<MachineData>(onLoaded, OnMachineDataFailed)).Execute();
	}

	private void OnMachineDataFailed(ServiceBehaviour behaviour)
	{
		ErrorWindow.ShowStandardErrorWindow(behaviour);
	}

	public void RequestDeregistration()
	{
		// Set even when already deregistered, so a pending registration confirmation triggers an
		// immediate deregister.
		_leaveRequested = true;
		if (IsDeregistered())
		{
			_deregistered();
			return;
		}
		Deregister();
	}

	private void Deregister()
	{
		if (IsConnected() && _connection != null)
		{
			_state = RegistrationState.Deregistering;
			Utility.Console.Log(StringDecoder.GetString(28839867));
			_connection.Send(StringDecoder.GetString(28839898), new object[0]);
		}
		else
		{
			// Without a connection the listeners are told at once and no server message is sent.
			_deregistered();
			_state = RegistrationState.Deregistered;
		}
	}

	private void CheckAndRegister()
	{
		Utility.Console.Log(StringDecoder.GetString(28839933));
		// Sessions on a server id and version the reporter rejects close the lobby window instead
		// of registering.
		if (SessionReporter.ShouldRejectSession(LobbyClient.GetInstance().GetServerId(), LobbyClient.GetInstance().GetServerVersion()))
		{
			Utility.Console.Log(string.Format(StringDecoder.GetString(28838927), LobbyClient.GetInstance().GetServerId(), LobbyClient.GetInstance().GetServerVersion()));
			CloseLobbyWindow();
		}
		else
		{
			Register();
		}
	}

	private void Register()
	{
		// State is set to Registering before the IsRegistered check, so that check always sends
		// the request.
		_state = RegistrationState.Registering;
		Utility.Console.Log(StringDecoder.GetString(28839543));
		if (_leaveRequested)
		{
			Utility.Console.Log(StringDecoder.GetString(28838998));
		}
		if (!IsRegistered())
		{
			Utility.Console.Log(StringDecoder.GetString(28839048));
			SendRegistrationRequest();
		}
		else
		{
			Utility.Console.Log(StringDecoder.GetString(28839075));
		}
	}

	public bool IsBlocked()
	{
		return _state == RegistrationState.Blocked;
	}

	public bool IsRegistering()
	{
		return _state == RegistrationState.Registered || _state == RegistrationState.Registering;
	}

	public bool IsDeregistered()
	{
		return _state == RegistrationState.Deregistered || _state == RegistrationState.Deregistering;
	}

	public bool IsRegistered()
	{
		return _state == RegistrationState.Registered;
	}

	public bool IsConnected()
	{
		return LobbyClient.GetInstance().IsConnected();
	}

	private void EnterGame(string serverName, int slots, string serverAddress, bool matchFlag, GameModeType gameMode, uint matchMask, byte[] matchPayload)
	{
		LoadMachineData(delegate (MachineData machineData)
		{
			AnalyticsTracker.TrackMachineData(machineData.IsInPlatoon());
		});

		// Set first so a pending reconnect in RetryAfter will not connect once the match starts.
		_gameStarted = true;
		TextFormatter.ServerName = serverName;
		TextFormatter.Slots = slots;
		TextFormatter.ServerAddress = serverAddress;

		// A GUI failure here is logged and swallowed so entering the game still proceeds.
		try
		{
			GuiManager.ApplyInput(GuiScreens.None, GuiInputType.Hide);
			GuiManager.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		}
		catch
		{
			Utility.Console.Log(StringDecoder.GetString(28839103));
		}

		ScreenLayout layout = GuiManager.GetLayoutStyle();
		EnterGameInfo gameInfo = new EnterGameInfo(serverAddress, matchFlag, gameMode, matchMask, layout);
		EnterGameCommand command = SceneBuilder.Build<EnterGameCommand>(new object[] { gameInfo });
		command.Execute();
	}

	private IEnumerator WatchLogoutTimeout(LobbyConnection connection)
	{
		// Repeats forever until stopped; each cycle waits _logoutTimeout seconds (60 by default)
		// in frame time.
		while (true)
		{
			float remainingSeconds = _logoutTimeout;
			while ((remainingSeconds -= Time.deltaTime) > 0f)
			{
				yield return null;
			}

			if (_serverTime != DateTime.MinValue)
			{
				// Reads the field _connection, which OnDisconnected nulls; the watcher is stopped
				// there first.
				SessionReporter.ReportLogoutTimeout(_connection.GetConnectionInfo(), connection, _serverTime, LobbyClient.GetInstance().GetServerId(), StringDecoder.GetString(28840452));
			}
		}
	}

	private static string EnsurePrefix(string value)
	{
		// Prepends the prefix only once, so an identifier already carrying it is sent unchanged.
		if (!value.StartsWith(StringDecoder.GetString(28839167)))
		{
			return StringDecoder.GetString(28839167) + value;
		}
		return value;
	}

	private string GetPlayerAddResultText(PlayerAddResult playerResult)
	{
		return Localization.Get(_playerAddResultKeys[playerResult]);
	}
}
