internal sealed class ExtendedSettings : SenderMessage {
	public ExtendedSettings(string sender, int senderLevel, bool isPlatoon, bool isSystem, bool isModerator, bool isDeveloper, string text, bool isHistory, ExtraSettings settings, int settingsValue, bool option) : base(sender, senderLevel, isPlatoon, isSystem, isModerator, isDeveloper, text, isHistory, settings, settingsValue, option) {
	}
}
