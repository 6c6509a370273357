using ExitGames.Client.Photon;

/// <summary>
/// Connection settings over TCP. The timeouts are in milliseconds: 10 s to connect and 30 s before
/// a disconnect.
/// </summary>
internal sealed class GamePhotonPeer : ApiSession {
	public GamePhotonPeer(string serverAddress) : base(serverAddress, ConnectionProtocol.Tcp) {
	}
	protected override string ServerHost() {
		return StringDecoder.GetString(28886318);
	}
	protected override string AppId() {
		return StringDecoder.GetString(28921392);
	}
	protected override string AppVersion() {
		return StringDecoder.GetString(28921418);
	}
	protected override string Region() {
		return StringDecoder.GetString(28887740);
	}
	protected override int MaxQueuedOperations() {
		return 100;
	}
	protected override int MaxPendingRequests() {
		return 200;
	}
	protected override int DisconnectTimeoutMs() {
		return 30000;
	}
	protected override int MaxMessageBatch() {
		return 200;
	}
	protected override int __n7f3cdbbefe028ab8d13ad192() {
		return 1;
	}
	protected override int InitialDelay() {
		return 0;
	}
	protected override byte ClientPriority() {
		return 8;
	}
	protected override bool AutoReconnect() {
		return false;
	}
	protected override byte DefaultPriority() {
		return 50;
	}
	protected override int ConnectTimeoutMs() {
		return 10000;
	}
	protected override void OnInitialize() {
		Utility.Console.Log(StringDecoder.GetString(28921447));
		// Registers FriendEntry under custom type code 0. That code must match the server and must
		// not collide with other registered types.
		PhotonPeer.RegisterType(typeof(FriendEntry), 0, new SerializeMethod(FriendEntry.Serialize), new DeserializeMethod(FriendEntry.Deserialize));
		this.Connect();
	}
}
