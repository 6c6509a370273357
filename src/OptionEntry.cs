/// <summary>
/// Plain holder for the label, selection and visibility of one option.
/// </summary>
internal sealed class OptionEntry {
	public string text;
	public bool isSelected;
	public bool isVisible;
	public OptionEntry() {
	}
}
