#pragma warning disable 1591

/// <summary>
/// Members carry no explicit values, so each is numbered from 0 in declaration order:
/// INITIAL_PIO_LOAD is 0, LOAD_CASHPOINTS 1, and so on. Adding or removing a member anywhere but
/// just before the last entry renumbers everything after it. That changes the meaning of any value
/// already stored or sent as an integer.
/// </summary>
internal enum ErrorCode2
{
    INITIAL_PIO_LOAD,
    LOAD_CASHPOINTS,
    BUY_GC,
    LOAD_CATALOG,
    LOAD_CUBE_LIST,
    LOAD_TECHTREE,
    LOADING_BUNDLE,
    LOAD_PLAYERLEVELDATA,
    BUY_CUBES,
    DESTROYED_CUBES,
    FRIENDLY_FIRE_PENALTY,
    SERIOUS_BUYING_ERROR,
    LOAD_WALLET,
    SAVE_WALLET,
    LOAD_INVENTORY,
    SAVE_INVENTORY,
    DAILY_PLAY_BONUS,
    BRAVERY_BONUS,
    KILL_CHAIN_BONUS,
    RESET_KILL_CHAIN,
    RECORD_ENTER_GAME,
    SAVE_DAMAGED_CUBES,
    SET_CURRENT_ROBOT,
    SET_ROBOT_NAME,
    SAVE_MACHINE,
    LOAD_MACHINE,
    LOAD_GARAGE_DATA,
    SET_ROBOT_IN_GAME,
    LOAD_TECHPOINTS,
    SAVE_TECHPOINTS,
    ADD_TECHPOINTS,
    ADD_ENTER_BATTLE_TECHPOINTS,
    ADD_WIN_BATTLE_TECHPOINTS,
    ADD_BASE_CAPTURE_TECHPOINTS,
    AWARD_BASE_CAPTURE,
    UNLOCK_CUBES,
    LOAD_UNLOCKED_CUBES,
    LOAD_PLAYER_LEVEL,
    LOAD_CPUBONUS,
    REPORT_DAMAGED_CUBES,
    RETRIEVE_DAMAGED_CUBES,
    REPAIR_DAMAGED_CUBES,
    LOAD_TIER_DATA,
    LOAD_TOTAL_RP_EARNED,
    BUY_GARAGE_SLOT,
    REPORT_WIN,
    REPORT_LOSE,
    BUY_PREMIUM,
    LOAD_PREMIUM_PACK,
    LOAD_PREMIUM_DATA,
    LOAD_CHAT_SETTINGS,
    LOAD_CHAT_IGNORES,
    SAVE_CHAT_SETTINGS,
    RESET_DEMO_ACCOUNT,
    LOAD_DEFAULT_COLOR_PALETTE,
    SAVE_GARAGE_SLOT_PALETTE,
    SAVE_MACHINE_COLOR,
    LOAD_MACHINE_COLOR_INFORMATION,
    LOAD_GARAGE_SLOT_PALETTE,
    LOAD_MACHINE_COLOR_MAP,
    LOAD_SHOP_ROBOT_COLORS,
    SAVE_SHOP_ROBOT_COLORS,
    LOBBY_CONNECTION_FAILURE,
    LOBBY_INVALID_RESPONSE,
    LOBBY_CONNECTION_LOST,
    LOBBY_LOGON_GENERIC,
    LOBBY_TEMPORARILY_UNAVAILABLE,
    LOBBY_PLAYERIO_JOIN_ROOM,
    MULTIPLAYER_GAME_DISCONNECTION,
    MULTIPLAYER_IP_CONNECTION_FAILURE,
    MULTIPLAYER_PORT_CONNECTION_FAILURE,
    PLAYERIO_DISCONNECTION,
    GENERIC_FAIL,
    STARTUP_PHASE,
    REGISTRATION_FAIL,
    HIGH_DEMAND_REGISTRATION_FAIL,
    EXTRA_SERVICES_CONNECTION_FAILURE,
    EXTRA_SERVICES_JOIN_FAILURE,
    LOGIN_FAIL,
    LOGIN_FAIL_USERNAME,
    LOGIN_FAIL_PASSWORD,
    RETRIEVE_SERVER_TIME_FAILED,
    GET_ONLINE_PLAYER_COUNTS_FAILED,
    REFRESH_VAULT,
    LOGIN_STEP_TEXT_1,
    LOGIN_STEP_TEXT_2,
    LOGIN_STEP_TEXT_3,
    LOGIN_STEP_TEXT_4,
    HAX_SPEED,
    HAX_FIRERATE,
    HAX_FIREDAMAGE,
    HAX_FIRERANGE,
    HAX_FIREPOSITION,
    HAX_TELEPORT,
    HAX_EXCEPTION,
    HAX_INJECTION,
    HAX_AFK,
    SAVE_ERROR_GENERIC,
    SAVE_ERROR_INSUFFICIENT_CUBES,
    SAVE_ERROR_INSUFFICIENT_CPU,
    SAVE_ERROR_TOO_MANY_WEAPON_TYPES,
    SAVE_ERROR_INVALID_CUBE_POSITION,
    SAVE_ERROR_MULTIPLE_PILOT_SEAT,
    UNLOCK_CUBE_ERROR_NOT_PREMIUM,
    AWARD_FIRST_RADAR_DETECTION_BONUS,
    AWARD_DEFEND_THE_BASE_BONUS,
    LOAD_LAST_GAME_BONUS_REQUEST,
    AWARD_ASSIST_BONUS_REQUEST,
    AWARD_PROTECT_TEAM_MATE_REQUEST,
    SELL_ROBOT_REQUEST,
    DETACHED_CUBES_DETECTED,
    FINALISE_STEAM_TRANSACTION,
    STEAM_AUTHORIZATION_FAILED,
    LEADERBOARD_ADD_LAST_BATTLE_SCORE,
    LEADERBOARD_GET_PLAYER_RANGE_AND_INDEX,
    LEADERBOARD_GET_FRIEND_SCORES,
    LEADERBOARD_GET_RANGE_NAMES,
    ROBOTSHOP_LOADITEMLIST,
    ROBOTSHOP_LOADITEMDATA,
    ROBOTSHOP_PURCHASE,
    NEWROBOTSHOP_LOADITEMCOUNT,
    CRF_LOADITEMLIST,
    NEWROBOTSHOP_LOADITEMDATA,
    NEWROBOTSHOP_LOADSHOPEARNINGS,
    NEWROBOTSHOP_CLAIMSHOPEARNINGS,
    NEWROBOTSHOP_POSTRATING,
    NEWROBOTSHOP_ABUSENOTIFICATION,
    JOINING_ROBOCRAFT,
    VALIDATE_USER,
    VALIDATE_GARAGES,
    ROBOTSHOP_BUYROBOTBUTTON_BUY,
    ROBOTSHOP_BUYROBOTBUTTON_FEATUREURL,
    LOAD_LOADBALANCING,
    OBOSOLETE_CUBES,
    REFUND_OBSOLETE_CUBES,
    REFUND_GARAGE_SLOTS,
    REPLACED_CUBES,
    PLACEMENT_GLITCH_DETECTED,
    GET_LAST_BOSS_BATTLE_TIME_REQUEST,
    HAX_ASSIST_BONUS_EXCEPTION,
    HAX_KILL_BONUS_EXCEPTION,
    ENTER_GAME_REQUEST,
    NOTIFY_CURRENT_HEALTH,
    HAX_EAC_VIOLATION,
    HAX_EAC_BANNED,
    HAX_HEALING_ASSIST_BONUS_EXCEPTION,
    AWARD_HEALING_ASSIST_BONUS_REQUEST,
    HAX_PROTECT_TEAM_MATE_BONUS_REQUEST,
    BOSS_BATTLE_TIER_REQUEST_FAILED,
    APPLY_SERIAL_KEY,
    APPLY_PROMO_CODE,
    HERO_BONUS_REQUEST,
    LOAD_SPECIAL_ITEM_LIST,
    MULTIPLE_GUN_TYPES,
    EXCESS_CPU_USED,
    INCOMPATIBLE_CUBES,
    BELOW_MIN_CPU,
    PLATOON_TIER_CHANGED,
    ENTERING_EAC,
    HAX_DEFEND_THE_BASE_BONUS_REQUEST,
    PLACE_CUBE_MAKES_MEGABOT,
    SWITCH_GARAGE_TO_MEGABOT,
    GET_AUTH_TOKEN,
    HAX_EAC_NOTCONNECTED,
    HAX_EAC_AUTHENTICATIONFAILED,
    HAX_DESTROY_HEAL_CUBES_BONUS_EXCEPTION,
    HAX_SCOUT_BONUS_EXCEPTION,
    LOAD_GARAGE_SLOT_COST,
    LOAD_INCOME_SCALES_PREMIUM_FACTOR,
    LOAD_INCOME_SCALES_SELL_DATA,
    GET_GAME_VERSION,
    FLUSH_PLAYERS_BONUSES_REQUEST,
    GET_FRIEND_LIST_FAILED,
    REMOVE_FRIEND_FAILED,
    INVITE_FRIEND_FAILED,
    ACCEPT_FRIEND_FAILED,
    CANCEL_FRIEND_FAILED,
    DECLINE_FRIEND_FAILED,
    SET_WEAPON_STAT,
    LOAD_PLAYER_STATS,
    LOAD_MEGABOT_DATA,
    LOAD_GAME_SERVER_SETTINGS,
    LOGIN_CHECK_GAME_VERSION,
    VALIDATE_ROBOT,
    CANNOT_PLAY_INVALID_ROBOT,
    PLACED_NOT_OWNED_CUBES,
    LOAD_OVERCLOCKER_LEVEL_DATA,
    LOAD_OVERCLOCKER_ADVANCMENT_DATA,
    HEALED_CUBES_AWARD_REQUEST,
    AWARD_FIRST_SPOTTING_BONUS_REQUEST,
    ROBOT_DRAG_ERROR,
    LOAD_OVERCLOCKER_LEVEL_DATA_GAME_SERVER,
    GET_MAP_AUDIO_FAILED,
    FLUSH_NORMAL_MODE_PLAYERS_BONUSES_REQUEST,
    DESTROYED_PROTONIUM_CUBES_BONUS_REQUEST,
    LOAD_CONFIG_DATA,
    GET_DEV_MESSAGE,
    LOAD_FUSIONTOWERS_UPGRADE_DATA,
    LOAD_TOP_TIER,
    GET_MEGABOSS_TIME,
    GET_SIGNUP_DATE,
    GET_IS_MODERATOR,
    LOAD_LAST_RESULTS,
    LOBBY_CONNECTION_TIMEOUT,
    LOAD_RESPAWN_TIME_DATA,
    AUTHENTICATING,
    TIER_CLASS_DEP_LOAD,
    SAVE_GAME_AWARDS_REQUEST,
    SAVE_CLASSIC_MODE_PLAYER_GAME_AWARDS_REQUEST,
    SAVE_CLASSIC_MODE_GAME_AWARDS_REQUEST,
    CONNECTING_TO_SERVER,
    PURCHASE_RENTAL_BOT,
    LOAD_PLAYER_RENTALS,
    REMOVE_PLAYER_RENTAL,
    MARK_GAME_QUITTER,
    CLEAR_GAME_QUITTERS,
    AFK_WARNING,
    AFK_BLOCK_MESSAGE,
    LOAD_SCORE_MULTIPLIERS,
    LOAD_ARMOUR_RESTRICTION_DATA,
    LOAD_PLAYER_LEVEL_UP_REQUEST,
    GET_IS_FIRST_BATTLE,
    CONNECTION_TIMEOUT,
    ROBOT_ALREADY_RENTED,
    ROBOT_NOT_RENTED,
    NOT_ENOUGH_GC,
    NOT_ENOUGH_RP,
    LEVEL_TOO_LOW,
    UPDATE_PLAYERS_RATINGS_REQUEST,
    UPDATE_ROBOT_PERFORMANCE_REQUEST,
    LOGIN_CONNECT_TO_EAC,
    UPLOAD_IS_MEGA,
    UPLOAD_AT_MAX,
    UPLOAD_INVALID_BOT,
    LEAGUE_BATTLE_PARAMETERS,
    CURRENT_LEAGUE_AND_STARS,
    LEAGUE_MOST_RECENT_RESULTS,
    INCORRECT_GAME_GUID,
    ROBOT_SELECTION_ERROR,
    SINGLE_PLAYER_START_ERROR,
    SINGLE_PLAYER_END_ERROR,
    GET_CLASSIC_MODE_REQUIREMENTS,
    GET_PIT_BATTLE_REQUIREMENTS,
    GET_BATTLE_ARENA_REQUIREMENTS,
    GET_ACCOUNT_RIGHTS,
    UPDATE_BADGE_AWARDS,
    UPDATE_THUMBNAILVERSION,
    DEBUG_ADDSUBTRACT_GC,
    DEBUG_ADDSUBTRACT_RP,
    GET_MAINTENANCE,
    LOAD_QUALITY_LEVEL_DATA,
    VALIDATE_USER_REQUEST,
    UPDATE_PLAYER_BUFF_REQUEST,
    RETRIEVE_PLAYER_BUFF_REQUEST,
    LOAD_MODE_SETTINGS,
    DELETE_GARAGE_SLOT,
    LOAD_GARAGE_SLOT_LIMIT,
    LOAD_GAME_CLIENT_SETTINGS,
    GET_AUTO_HEALTH_REGEN_SETTINGS,
    LOAD_NUM_GAMES_PLAYED_NEW_USER,
    NO_CUBES_DETECTED,
    /// <summary>
    /// Counts the members before it: with 261 codes from INITIAL_PIO_LOAD onward, this entry is
    /// 261, so it can size an array indexed by code. It must stay last for that count to hold.
    /// </summary>
    LENGTH_IS_THE_LAST_ONE
};

internal interface IButtonSource
{
    IListenerFactoryBase GetButton();
}

internal interface IHySource
{
    hy GetHy();
}

/// <summary>
/// top, mid and bot are 0, 1 and 2, and count is 3, the number of real lanes; a loop from 0 while
/// below count visits each lane once.
/// </summary>
internal enum LanePosition
{
    top,
    mid,
    bot,
    count
}

internal interface IInputModeComponent : IInputComponent, Svelto.ES.Legacy.IComponent
{
    /// <summary>
    /// The event keeps a reference to each attached handler, so a subscriber stays reachable from
    /// the implementer until it detaches with -=.
    /// </summary>
    event System.Action<MMode> OnSwitch;
    void SwitchMode(MMode value);
}

internal interface IMothershipState
{
    bool IsActive();
    OpenResult GetState();
    /// <summary>
    /// IsLocked and SetLocked are separate calls, so the contract gives no combined test-and-set;
    /// code that checks and then sets must not assume the state is unchanged in between.
    /// </summary>
    bool IsLocked();
    void SetLocked(bool value);
    void Activate(Mothership.MothershipPropActivator value);
}

internal interface IRadiusProvider
{
    float GetRadiusMultiplier();
}

internal interface ICallbackReceiver<T0, T1> : IBuffsBase
{
    /// <summary>
    /// Only a setter is declared; the interface offers no separate call to detach the callback.
    /// </summary>
    void SetCallBack(System.Action<T0, T1> onAnswer);
}

internal interface IHandlerFactory
{
    /// <summary>
    /// Handler must derive from HandlerBase&lt;CallBackArg&gt;. The new() constraint also requires a public
    /// parameterless constructor, so the factory can build the handler itself before wiring in
    /// callBack.
    /// </summary>
    Handler Create<Handler, CallBackArg>(System.Action<CallBackArg> callBack) where Handler : HandlerBase<CallBackArg>, new();
}

internal interface IInputCommandComponent : IInputComponent, Svelto.ES.Legacy.IComponent
{
    void HandleInput();
}

internal interface IInjectionAware
{
    void OnDependenciesInjected();
}

internal interface IOverclockerLeveling
{
    void LevelUp(OverclockerLevelData newData);
}

/// <summary>
/// Each subscription callback receives a uint key, and the value variants also receive a float. No
/// matching unsubscribe calls exist in this interface, so a subscription cannot be withdrawn
/// through it.
/// </summary>
internal interface IStatsNotifier
{
    void SubscribeFirstValue(System.Action<uint, float> callBack);
    void SubscribeFirstId(System.Action<uint> callBack);
    void SubscribeSecondValue(System.Action<uint, float> callBack);
    void SubscribeSecondId(System.Action<uint> callBack);
}

/// <summary>
/// Start, Stop and Reset take no arguments and return nothing, and nothing in the contract enforces
/// an order among them.
/// </summary>
internal interface IRobotLifecycle : Svelto.ES.Legacy.IComponent
{
    void Start();
    void Stop();
    void Reset();
}

internal interface IPlayerSession
{
    void Begin();
    void End();
}

internal interface INetworkEventSender
{
    void DispatchCommand(NetworkEvents.NetworkEvent eventType, Svelto.Command.ICommand cmd);
    /// <summary>
    /// T appears in no parameter, so the compiler cannot infer it; every caller must name it
    /// explicitly, as in DispatchCommand&lt;SomeType&gt;(eventType, cmd).
    /// </summary>
    void DispatchCommand<T>(NetworkEvents.NetworkEvent eventType, Svelto.Command.ICommand cmd) where T : SerializableBase;
    void DispatchIntEvent(NetworkEvents.NetworkEvent eventType, int toPlayerID, SerializableBase cmd);
    /// <summary>
    /// Takes the target player IDs as an array, where DispatchIntEvent takes a single ID.
    /// </summary>
    void DispatchIntArrayEvent(NetworkEvents.NetworkEvent eventType, int[] playersArray, SerializableBase cmd);
    void DispatchEvent(NetworkEvents.NetworkEvent eventType, SerializableBase cmd);
    /// <summary>
    /// DispatchIntEvent and DispatchIndexedEvent take identical parameters, so overloading cannot
    /// tell them apart and each call site selects one by name.
    /// </summary>
    void DispatchIndexedEvent(NetworkEvents.NetworkEvent eventType, int toPlayerID, SerializableBase cmd);
    /// <summary>
    /// Here T is inferred from command, and the serialised bytes are passed beside it as a separate
    /// argument.
    /// </summary>
    void SendPayload<T>(NetworkEvents.NetworkEvent eventType, T command, byte[] serialising);
    /// <summary>
    /// Same arguments as SendPayload, plus a UnityEngine.NetworkViewID naming the target view.
    /// </summary>
    void SendPayloadToView<T>(NetworkEvents.NetworkEvent eventType, T command, byte[] serialising, UnityEngine.NetworkViewID viewID);
}

/// <summary>
/// Fixes the answer type to MachineData through IAnswerOnComplete and adds ExecuteRequest;
/// IStringArrayServiceRequest below follows the same pattern with string[].
/// </summary>
internal interface IAioServiceRequest : Svelto.ServiceLayer.IAnswerOnComplete<MachineData>, Svelto.ServiceLayer.IServiceRequest
{
    void ExecuteRequest();
}

internal interface IStartupTask
{
    void Initialize();
}

/// <summary>
/// Counts, limits and reserved amounts are uint, so none can be negative in this contract. Each
/// subscribe call has an unsubscribe partner taking the same delegate type. Callers should keep the
/// delegate they passed in so they can hand the same one back.
/// </summary>
internal interface ICubeInventory
{
    void SubscribeCountChanged(System.Action<CubeTypeID, uint> callBack);
    void UnsubscribeCountChanged(System.Action<CubeTypeID, uint> callBack);
    uint GetCount(CubeTypeID cubeTypeID);
    uint GetLimit(CubeTypeID cubeTypeID);
    uint GetReserved(CubeTypeID cubeTypeID);
    void SubscribeRefresh(System.Action callback);
    void AddCubes(CubeTypeID cubeID, uint newCount);
    void RemoveCubes(CubeTypeID cubeID, uint newCount);
    void ClearCubeType(CubeTypeID cubeTypeID);
    void SetCount(CubeTypeID cubeTypeID, uint newCount);
    void ResetCubeType(CubeTypeID cubeTypeID);
    void ResetAll();
    bool IsOwned(CubeTypeID cubeTypeID);
    void UnsubscribeRefresh(System.Action callBack);
}

/// <summary>
/// Numbered implicitly from 0: PRIVATE_MESSAGE_FAILED is 0, UPDATE_PLAYER_LEAGUE 11 and
/// LENGTH_IS_THE_LAST_ONE 12, the count of real codes.
/// </summary>
internal enum SocialOperationCode
{
    PRIVATE_MESSAGE_FAILED,
    WARNING_RECEIVED,
    MUTE_RECEIVED,
    SUSPENSION_RECEIVED,
    ACKNOWLEDGE_SANCTION_FAILED,
    ADD_OR_UPDATE_SANCTION_FAILED,
    GET_CHAT_IGNORES,
    IGNORE_USER,
    UNIGNORE_USER,
    FRIEND_CHAT_FAILED,
    UPDATE_PLAYER_LEVEL,
    UPDATE_PLAYER_LEAGUE,
    LENGTH_IS_THE_LAST_ONE
};

internal interface IRemoteConnection
{
    void FetchUserStatus(string userName, System.Action<System.Exception> onComplete);
    /// <summary>
    /// limit comes after the callback, so a positional call must supply it last.
    /// </summary>
    void JoinRoom(ChatChannel2.ChannelKind kind, string channelName, System.Action<System.Exception> onComplete, int limit);
    /// <summary>
    /// The default of true for announce is compiled into each call site that leaves the argument
    /// out. Changing the default only reaches those callers after they are rebuilt.
    /// </summary>
    void Subscribe(string text, System.Action<System.Exception> onComplete, bool announce = true);
    /// <summary>
    /// As with Subscribe above, the default of true for announce is fixed at each call site
    /// that omits it.
    /// </summary>
    void SubscribeWithMode(ChatChannel2.ChannelKind kind, string channelName, string text, System.Action<System.Exception> onComplete, bool announce = true);
    /// <summary>
    /// Unlike the other calls here, this one takes two delegates: a plain Action named onComplete
    /// and an Action of Exception named onFail.
    /// </summary>
    void SendPrivateMessage(string target, string text, string senderName, System.Action onComplete, System.Action<System.Exception> onFail);
    void FetchOnlineUsers(System.Action<System.Exception> onComplete);
    void JoinLobby(string lobbyName, System.Action<System.Exception> onComplete);
    void LeaveLobby(System.Action<System.Exception> onComplete);
    void RegisterChannel(string channelName, ChatComponentBase component);
    void UnregisterChannel(string channelName);
    /// <summary>
    /// target and text are both strings with the callback between them, so swapping them in a
    /// positional call still compiles; named arguments guard against that.
    /// </summary>
    void SendChatMessage(ChatMessageType messageType, string target, System.Action<System.Exception> onComplete, string text, bool flag, int count);
    bool IsConnected();
    bool IsWaitingForAnswer();
    bool CanSendMessages();
    bool CanSendPrivateMessages();
    /// <summary>
    /// Connected and disconnected listeners are added and removed in pairs; pass the delegate that
    /// was added when removing it.
    /// </summary>
    void AddConnectedListener(System.Action listener);
    void RemoveConnectedListener(System.Action listener);
    void AddDisconnectedListener(System.Action listener);
    void RemoveDisconnectedListener(System.Action listener);
}

internal interface ISpawningPointProvider
{
    /// <summary>
    /// Points are handed over as an array per pitId; GetSpawningPoint looks one up by pit number
    /// and by whether the caller is an attacker.
    /// </summary>
    void SetSpawningPoints(int pitId, SpawningPoint[] managedPoints);
    SpawningPoint GetSpawningPoint(int pit, bool IsAttacker);
}

internal interface IStringArrayServiceRequest : Svelto.ServiceLayer.IAnswerOnComplete<string[]>, Svelto.ServiceLayer.IServiceRequest
{
    void ExecuteRequest();
}

/// <summary>
/// As a struct, default(NameValuePair) has both Name and Value null, and assignment copies the pair
/// of string references.
/// </summary>
internal struct NameValuePair
{
    public string Name;
    public string Value;
}

/// <summary>
/// Registering is 0, so an unassigned field of this type reads as Registering rather than as any
/// other state.
/// </summary>
internal enum RegistrationState
{
    Registering,
    Registered,
    Blocked,
    EnteringGame,
    Deregistering,
    Deregistered
}

/// <summary>
/// An interface can only inherit interfaces, so MachineTrackerBase must itself be an interface
/// despite its name.
/// </summary>
internal interface IInputCharacterSource : MachineTrackerBase, IInputComponent, Svelto.ES.Legacy.IComponent
{
    void AddCharacterInputListener(System.Action<InputCharacterData> callback);
    void RemoveCharacterInputListener(System.Action<InputCharacterData> callback);
}

internal interface IInputTickable : IInputComponent, Svelto.ES.Legacy.IComponent
{
    void Tick();
}

internal interface IGameModeLobby
{
    /// <summary>
    /// Results come back through callBack as a string and a GameModeType; JoinGameMode's callback
    /// carries only a string.
    /// </summary>
    void RequestGameMode(PlayerIOClient.Client playerIOClient, string userId, System.Action<string, GameModeType> callBack);
    void JoinGameMode(PlayerIOClient.Client playerIOClient, GameModeType gameModeType, string userId, System.Action<string> callBack);
    bool IsModeAvailable(string playerRatingType, GameModeType gameModeType);
}

internal interface IKeyBindingsReceiver : IInputComponent, Svelto.ES.Legacy.IComponent
{
    /// <summary>
    /// The dictionary is passed by reference. If the implementer keeps it rather than copying it,
    /// later changes made by the caller show through.
    /// </summary>
    void SetKeyStates(System.Collections.Generic.Dictionary<UnityEngine.KeyCode, bool> keyStates);
}

/// <summary>
/// Unlike the other request interfaces here, it adds HandleAnswer instead of ExecuteRequest, with
/// StatsAnswer as the answer type.
/// </summary>
internal interface StatsRequest : Svelto.ServiceLayer.IAnswerOnComplete<StatsAnswer>, Svelto.ServiceLayer.IServiceRequest
{
    void HandleAnswer();
}

internal interface IMovementState
{
    bool IsGrounded();
    bool IsMoving();
    bool IsJumping();
    bool IsFalling();
    bool IsSwimming();
    Int3 GetGridPosition();
    bool IsBlocked();
    void SetFrozen(bool isFrozen);
    /// <summary>
    /// Three bools in a row are easy to swap at a call site without any compile error; named
    /// arguments keep them in order.
    /// </summary>
    void SetInputFlags(bool isGrounded, bool stoppedFalling, bool isHead);
}

/// <summary>
/// The contract does not say whether the position is a corner or the centre of the box.
/// </summary>
internal interface BoxShape
{
    UnityEngine.Vector3 GetPosition();
    UnityEngine.Vector3 GetSize();
}

/// <summary>
/// In default(SaveSlotInfo), IsValid is false and every amount is 0, so an unset value reads as
/// invalid. Being uint, Earned, Spent and Balance cannot hold a negative figure.
/// </summary>
internal struct SaveSlotInfo
{
    public bool IsValid;
    public uint Earned;
    public uint Spent;
    public uint Balance;
}

/// <summary>
/// NONE is 0, so a default value means no error; LENGTH_IS_THE_LAST_ONE is 23, the count of codes
/// before it.
/// </summary>
internal enum FriendErrorCode
{
    NONE,
    UNEXPECTED_ERROR,
    USER_DOES_NOT_EXIST,
    USER_ALREADY_FRIENDS,
    MAX_FRIENDS,
    TARGET_MAX_FRIENDS,
    USER_NOT_FRIEND,
    INVITE_ALREADY_SENT,
    USER_IS_SELF,
    DATABASE_ERROR,
    USER_NOT_ONLINE,
    AUTO_DECLINED_FRIEND,
    USER_ACCEPTS_PLATOON_INVITES_FROM_FRIENDS_ONLY,
    PLATOON_IS_FULL,
    USER_NOT_IN_PLATOON,
    USER_NOT_PLATOON_LEADER,
    NO_INVITE_TO_ACCEPT,
    ALREADY_INVITED,
    THEY_NOT_IN_PLATOON,
    THEY_NOT_PLATOON_LEADER,
    WAITING_FOR_INVITE_RESPONSE,
    INVALID_USERNAME,
    NO_CONNECTION,
    LENGTH_IS_THE_LAST_ONE
}

internal interface IStateProvider
{
    IListenerContainer GetState();
}
