namespace ChatServiceLayer.Photon
{
    /// <summary>
    /// The events the chat server sends.
    /// </summary>
    internal enum ChatEventCode
    {
        ChatMessage,
        PrivateChatMessage
    }
}
