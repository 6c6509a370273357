/// <summary>
/// Pairs an unsigned Funds amount with a Balance value, both set by the constructor.
/// </summary>
internal sealed class BalanceEntry
{
	public uint Funds;
	public Balance Currency;

	public BalanceEntry(uint funds, Balance currency)
	{
		Funds = funds;
		Currency = currency;
	}
}
