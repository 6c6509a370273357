/// <summary>
/// A platoon member's status: the member (fbz) and the status (fca).
/// </summary>
internal sealed class gy
{
    public string fbz;
    public string fca;
}
