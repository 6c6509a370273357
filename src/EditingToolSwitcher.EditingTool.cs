/// <summary>
/// The build-mode tools the switcher chooses between.
/// </summary>
sealed partial class EditingToolSwitcher
{
    public enum EditingTool
    {
        Build,
        Paint
    }
}
