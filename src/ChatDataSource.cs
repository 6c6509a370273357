using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// The chat's data: the player's chat settings, then the chat ignore list. Once both are in, the
/// chat is ready and the data listeners get the settings; a failure goes to the error listeners.
/// </summary>
internal class ChatDataSource
{
    private Dictionary<string, string> _settings;
    private Action<Dictionary<string, string>, string> _onData;
    private Action<string> _onError;

    public bool IsReady()
    {
        return _settings != null;
    }

    public void RequestData(IServiceRequestFactory requestFactory)
    {
        requestFactory.Create<LoadChatSettingsRequest>()
            .SetAnswer(new ServiceAnswer<Dictionary<string, string>>(settings => requestFactory.Create<IGetChatIgnoresRequest>()
                .SetAnswer(new ServiceAnswer<IList<string>>(ignores =>
                {
                    _settings = settings;
                    if (_onData != null)
                    {
                        _onData(settings, "Chat settings and " + ignores.Count + " ignored players loaded");
                    }
                }, Failed))
                .Execute(), Failed))
            .Execute();
    }

    public void AddDataListener(Action<Dictionary<string, string>, string> listener)
    {
        _onData += listener;
    }

    public void RemoveDataListener(Action<Dictionary<string, string>, string> listener)
    {
        _onData -= listener;
    }

    public void AddErrorListener(Action<string> listener)
    {
        _onError += listener;
    }

    public void RemoveErrorListener(Action<string> listener)
    {
        _onError -= listener;
    }

    /// <summary>
    /// Whether the player has the chat on in their settings.
    /// </summary>
    public bool isChatWidgetEnabled()
    {
        return IsReady() && _settings["enabled"] == "true";
    }

    public string userClanName()
    {
        return IsReady() ? _settings["clan"] : string.Empty;
    }

    /// <summary>
    /// The player's name, after their clan's tag when they have one.
    /// </summary>
    public string userNameFull(string clanName)
    {
        string name = ChatMessage2.CreateLocalSender();
        return clanName.Length == 0 ? name : "[" + clanName + "] " + name;
    }

    private void Failed(ServiceBehaviour failure)
    {
        if (_onError != null)
        {
            _onError(failure.errorTitle + ": " + failure.errorBody);
        }
    }
}
