/// <summary>
/// An amount in each of the game's currencies: soft (robot points) and hard (galaxy coins).
/// </summary>
internal sealed class Balance
{
    public uint softCurrency;
    public uint hardCurrency;
}
