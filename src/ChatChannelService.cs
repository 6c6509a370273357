using System;

/// <summary>
/// The chat's commands and channels.
/// </summary>
internal abstract class ChatChannelService
{
    public abstract void RegisterCommand(string name, ChatChannelOptions.ChatScopeKind scope, string description, Func<string, bool> handler);

    public abstract void UnregisterCommand(string name);

    public abstract void ExecuteCommand(string command);

    /// <summary>
    /// Splits a whisper's arguments at the first space: the target before it, the trimmed text
    /// after it (empty when there is none).
    /// </summary>
    public static void ParseWhisper(string arguments, out string target, out string text)
    {
        string trimmed = arguments.Trim();
        int space = trimmed.IndexOf(' ');
        target = space < 0 ? trimmed : trimmed.Substring(0, space);
        text = space < 0 ? string.Empty : trimmed.Substring(space + 1).Trim();
    }

    internal static class ChatChannelOptions
    {
        internal enum ChatScopeKind
        {
            Command
        }
    }
}
