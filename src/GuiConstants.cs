/// <summary>
/// Names of the prefabs the GUI builds.
/// </summary>
internal static class GuiConstants
{
    public const string GENERIC_ERROR = "GenericErrorDialogue";
}
