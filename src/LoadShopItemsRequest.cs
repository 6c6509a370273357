using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// Loads a page of community robots as the filter asks for it. Each robot comes as its id, name,
/// description, creator, RP, GC and full GC cost, sale percentage and end (ticks), style and
/// combat ratings, level, CPU, rating and cube count.
/// </summary>
internal sealed class LoadShopItemsRequest : ShopRequestBase<ShopItemsFilter, ShopItemsPage>
{
    private const uint Fields = 15;

    public LoadShopItemsRequest() : base("LoadShopItems", ErrorCode2.NEWROBOTSHOP_LOADITEMDATA)
    {
    }

    protected override Message BuildRequestMessage()
    {
        var classes = new List<string>();
        foreach (RobotClass robotClass in parameter.GetClasses())
        {
            classes.Add(((int)robotClass).ToString());
        }
        return Message.Create("LoadShopItems", parameter.GetPage(), parameter.GetPageSize(), string.Join(",", classes), parameter.minRating, parameter.maxRating,
            parameter.sortMode, parameter.rarity, parameter.movement, parameter.weapon, parameter.searchField, parameter.searchMode, parameter.searchText);
    }

    protected override ShopItemsPage Read(Message response)
    {
        var page = new ShopItemsPage();
        for (uint i = 0; i + Fields <= response.Count; i += Fields)
        {
            var robot = new CommunityShopItem { cpu = response.GetUInt(i + 12) };
            TransactionOwner info = robot.GetInfo();
            info.id = response.GetUInt(i);
            info.name = response.GetString(i + 1);
            info.description = response.GetString(i + 2);
            info.creator = response.GetString(i + 3);
            info.rpCost = response.GetUInt(i + 4);
            info.gcCost = response.GetUInt(i + 5);
            info.gcFullCost = response.GetUInt(i + 6);
            info.discount.percent = response.GetUInt(i + 7);
            info.saleTime = new DateTime((long)response[i + 8], DateTimeKind.Utc);
            info.aestheticRating = response.GetFloat(i + 9);
            info.combatRating = response.GetFloat(i + 10);
            info.levelRequired = response.GetUInt(i + 11);
            info.rating = response.GetUInt(i + 13);
            info.cubes = response.GetUInt(i + 14);
            info.thumbnailLink = info.id.ToString();
            page.robots.Add(robot);
        }
        return page;
    }
}
