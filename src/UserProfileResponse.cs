/// <summary>
/// The player's profile: seven settings and the player group.
/// </summary>
internal sealed class UserProfileResponse
{
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
    public int PlayerGroup;
}
