/// <summary>
/// What a redeemed serial key gives: experience and a rank.
/// </summary>
internal sealed class SerialKeyResult
{
    public float experience;
    public string rank;
}
