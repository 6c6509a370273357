internal abstract class ChatComponentBase
{
}
