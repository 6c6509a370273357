/// <summary>
/// What a purchase's cubes are paid in: bought with soft currency, sold for soft currency, or
/// bought with hard currency.
/// </summary>
internal enum CurrencyType
{
    SC,
    SellSC,
    HC
}
