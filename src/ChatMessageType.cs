internal enum ChatMessageType
{
}
