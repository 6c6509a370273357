using System;
using System.Collections.Generic;
using Svelto.IoC;

/// <summary>
/// The chat's commands, by name (case ignored). A command runs with the text after its name; one
/// that refuses the text has its description shown, and an unknown name is told in the chat.
/// </summary>
internal class ChatChannelService
{
    private readonly Dictionary<string, KeyValuePair<string, Func<string, bool>>> _commands = new Dictionary<string, KeyValuePair<string, Func<string, bool>>>(StringComparer.OrdinalIgnoreCase);

    [Inject] internal ChatControllerBase Chat { private get; set; }

    /// <summary>
    /// A name can be registered once until it is unregistered.
    /// </summary>
    public void RegisterCommand(string name, ChatChannelOptions.ChatScopeKind scope, string description, Func<string, bool> handler)
    {
        _commands.Add(name, new KeyValuePair<string, Func<string, bool>>(description, handler));
    }

    public void UnregisterCommand(string name)
    {
        _commands.Remove(name);
    }

    public void ExecuteCommand(string command)
    {
        int space = command.IndexOf(' ');
        string name = space < 0 ? command : command.Substring(0, space);
        KeyValuePair<string, Func<string, bool>> found;
        if (!_commands.TryGetValue(name, out found))
        {
            Chat.SendSystemMessage("Unknown command: " + name);
        }
        else if (!found.Value(space < 0 ? string.Empty : command.Substring(space + 1)))
        {
            Chat.SendSystemMessage(found.Key);
        }
    }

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
