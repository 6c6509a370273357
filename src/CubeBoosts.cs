/// <summary>
/// What a cube's buffs change: how much health a point of heal gives it.
/// </summary>
internal sealed class CubeBoosts
{
    public float healRate = 1f;
}
