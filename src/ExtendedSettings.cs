internal sealed class ExtendedSettings : SenderMessage {
	public ExtendedSettings(string name, int index, bool option1, bool option2, bool option3, bool option4, string label, bool option5, ExtraSettings extraSettings, int value, bool option6) : base(name, index, option1, option2, option3, option4, label, option5, extraSettings, value, option6) {
	}
}
