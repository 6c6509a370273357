using System;
using System.Collections.Generic;

/// <summary>
/// A community shop listing, which a shop transaction is made for: the robot's id, texts, prices,
/// sale, ratings, level, cube count, rating and the tier that rating falls in.
/// </summary>
internal sealed class TransactionOwner
{
    public uint id;
    public string name;
    public string description;
    public string creator;
    public uint rpCost;
    public uint gcCost;
    public uint gcFullCost;
    public bool rpDisabled;
    public bool freeForAdminOnly;
    public DateTime saleTime;
    public RobotShopDiscount discount = new RobotShopDiscount();
    public float aestheticRating;
    public float combatRating;
    public uint levelRequired;
    public uint cubes;
    public uint rating;
    public uint tier;
    public string thumbnailLink;

    public uint GetId()
    {
        return id;
    }

    public string GetName()
    {
        return name;
    }

    public uint GetRpCost()
    {
        return rpCost;
    }

    public void SetRpCost(uint cost)
    {
        rpCost = cost;
    }

    public uint GetLevelRequired()
    {
        return levelRequired;
    }

    public string GetCreator()
    {
        return creator;
    }

    /// <summary>
    /// The tier is the first whose frame ends above the rating, counted from 1; 0 without frames.
    /// </summary>
    public void SetTier(List<TierFrame> tierFrames)
    {
        tier = 0;
        for (int i = 0; tierFrames != null && i < tierFrames.Count; i++)
        {
            tier = (uint)i + 1;
            if (rating < tierFrames[i].GetRatingLimit())
            {
                break;
            }
        }
    }
}
