/// <summary>
/// The chat's history.
/// </summary>
internal abstract class ChatLogService
{
    public abstract void lpu(bool isFromOtherSender);

    public abstract void lpt();
}
