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
	protected override string AppName() {
		return StringDecoder.GetString(28921392);
	}
	[SpecialName]
	protected override string AppVersion() {
		return StringDecoder.GetString(28921418);
	}
	[SpecialName]
	protected override string ServerRegion() {
		return StringDecoder.GetString(28887740);
	}
	[SpecialName]
	protected override int ReconnectDelayMs() {
		return 100;
	}
	[SpecialName]
	protected override int ResendIntervalMs() {
		return 200;
	}
	[SpecialName]
	protected override int DisconnectTimeoutMs() {
		return 30000;
	}
	[SpecialName]
	protected override int AckIntervalMs() {
		return 200;
	}
	[SpecialName]
	protected override int __n7f3cdbbefe028ab8d13ad192() {
		return 1;
	}
	[SpecialName]
	protected override int DefaultChannelId() {
		return 0;
	}
	[SpecialName]
	protected override byte MaxPacketBytes() {
		return 8;
	}
	[SpecialName]
	protected override bool EncryptionEnabled() {
		return false;
	}
	[SpecialName]
	protected override byte MaxQueuedMessages() {
		return 50;
	}
	[SpecialName]
	protected override int ConnectionTimeoutMs() {
		return 10000;
	}
	protected override void RegisterSerializers() {
		Utility.Console.Log(new string[] {
			StringDecoder.GetString(28921447)
		});
		// Registers FriendEntry under custom type code 0. That code must match the server and must
		// not collide with other registered types.
		PhotonPeer.RegisterType(typeof(FriendEntry), 0, new SerializeMethod(FriendEntry.xli), new DeserializeMethod(FriendEntry.xlh));
		this.isw();
	}
}
