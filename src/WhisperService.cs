using Svelto.IoC;

/// <summary>
/// The chat's private messages: a whisper goes to its player over the chat connection and shows
/// in the chat at once; a refusal (such as a player who is not online) is told in the chat.
/// </summary>
internal class WhisperService
{
    [Inject] internal ChatControllerBase Chat { private get; set; }

    public void Send(WhisperMessage message)
    {
        IRemoteConnection connection = (IRemoteConnection)ChatConnectionManager.GetInstance().GetClient();
        connection.SendPrivateMessage(message.GetTarget(), message.GetText(), ChatMessage2.CreateLocalSender(), null, error => Chat.SendSystemMessage(error.Message));
        Chat.AddMessageToAll(message);
    }
}
