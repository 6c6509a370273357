/// <summary>
/// The shop's filter as its widgets set it. Selections count from 1, 0 is none: cost band, class
/// row and column, tier, sort mode, movement, weapon, search field, rarity, search mode; then the
/// search text.
/// </summary>
internal sealed class bal
{
    public uint wjm;
    public uint wjn;
    public uint wjo;
    public uint wjp;
    public uint wjq;
    public uint wjr;
    public uint wjs;
    public uint wjt;
    public uint wju;
    public uint wjv;
    public string wjw = string.Empty;
}
