/// <summary>
/// A failed friend chat: the friend (ydt) and what happened (ydu).
/// </summary>
internal sealed class bfl
{
    public string ydt;
    public ChatPolicy.aad ydu;
}
