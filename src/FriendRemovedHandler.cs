internal sealed class FriendRemovedHandler : SingleArgumentHandlerBase<FriendList>, ISocialHandler, IFriendListHandler<FriendList>, IBuffsBase {
	public FriendRemovedHandler() {
	}
	public override SocialServiceLayer.Photon.SocialEventCode GetEventCode() {
		return SocialServiceLayer.Photon.SocialEventCode.FriendRemoved;
	}
	/// <summary>
	/// Removes the named friend from the shared cache, then notifies with the full remaining list,
	/// even if no match was found.
	/// </summary>
	protected override void HandleEvent(ExitGames.Client.Photon.EventData eventData) {
		string name = (string)eventData.Parameters[1];
		// Only the first entry with this name is removed.
		FriendEntry friendEntry = FriendCache.friends.Find((FriendEntry friend) => friend.GetName() == name);
		if (friendEntry != null) {
			FriendCache.friends.Remove(friendEntry);
		}
		FriendList friendList = new FriendList(name, FriendCache.friends.AsReadOnly());
		this.Notify(friendList);
	}
	internal void AddListener(System.Action<FriendList> listener) {
		base.SetCallback(listener);
	}
}
