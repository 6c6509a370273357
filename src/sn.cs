/// <summary>
/// The earnings of the player's shop robots: how often they were rented and bought, and the
/// profit of each.
/// </summary>
internal sealed class sn
{
    public uint iqg;
    public uint iqh;
    public uint iqi;
    public uint iqj;
}
