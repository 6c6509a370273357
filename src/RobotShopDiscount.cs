using System;

/// <summary>
/// A shop item's sale: while the sale time lies ahead, each price is lowered by the percentage.
/// </summary>
internal sealed class RobotShopDiscount
{
    public uint percent;

    public int GetDiscountedRpCost(uint rpCost, DateTime saleTime)
    {
        return (int)Discounted(rpCost, saleTime);
    }

    /// <summary>
    /// An item with its own GC price sells at that price, any other at the GC price of its full cost.
    /// </summary>
    public uint GetDiscountedGcCost(uint gcFullCost, uint gcCost, DateTime saleTime)
    {
        return Discounted(gcCost != 0u ? gcCost : gcFullCost, saleTime);
    }

    private uint Discounted(uint cost, DateTime saleTime)
    {
        return saleTime > DateTime.UtcNow ? (uint)(cost * (100UL - percent) / 100UL) : cost;
    }
}
