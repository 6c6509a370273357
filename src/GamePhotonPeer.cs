using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;

/// <summary>
/// Connection settings over TCP. The timeouts are in milliseconds: 10 s to connect and 30 s before
/// a disconnect.
/// </summary>
internal sealed class GamePhotonPeer : ApiSession {
	public GamePhotonPeer(string serverAddress) : base(serverAddress, ConnectionProtocol.Tcp) {
	}
	[SpecialName]
	protected override string ServerHost() {
		return StringDecoder.GetString(28886318);
	}
	[SpecialName]
	protected override string AppId() {
		return StringDecoder.GetString(28921392);
	}
	[SpecialName]
	protected override string AppVersion() {
		return StringDecoder.GetString(28921418);
	}
	[SpecialName]
	protected override string Region() {
		return StringDecoder.GetString(28887740);
	}
	[SpecialName]
	protected override int MaxQueuedOperations() {
		return 100;
	}
	[SpecialName]
	protected override int MaxPendingRequests() {
		return 200;
	}
	[SpecialName]
	protected override int DisconnectTimeoutMs() {
		return 30000;
	}
	[SpecialName]
	protected override int MaxMessageBatch() {
		return 200;
	}
	[SpecialName]
	protected override int __n7f3cdbbefe028ab8d13ad192() {
		return 1;
	}
	[SpecialName]
	protected override int InitialDelay() {
		return 0;
	}
	[SpecialName]
	protected override byte ClientPriority() {
		return 8;
	}
	[SpecialName]
	protected override bool AutoReconnect() {
		return false;
	}
	[SpecialName]
	protected override byte DefaultPriority() {
		return 50;
	}
	[SpecialName]
	protected override int ConnectTimeoutMs() {
		return 10000;
	}
	protected override void OnInitialize() {
		Utility.Console.Log(new string[] {
			StringDecoder.GetString(28921447)
		});
		// Registers FriendEntry under custom type code 0. That code must match the server and must
		// not collide with other registered types.
		PhotonPeer.RegisterType(typeof(FriendEntry), 0, new SerializeMethod(FriendEntry.Serialize), new DeserializeMethod(FriendEntry.Deserialize));
		this.Connect();
	}
}
