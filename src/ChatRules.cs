/// <summary>
/// The chat's rules on writing.
/// </summary>
internal static class ChatRules
{
    /// <summary>
    /// Whether an active chat input is there to write in; without one, typed text brings the
    /// command help instead.
    /// </summary>
    public static bool hasEditText()
    {
        return UnityEngine.Object.FindObjectOfType<ChatInput>() != null;
    }
}
