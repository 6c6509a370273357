using System.Collections.Generic;

/// <summary>
/// One page of community robots.
/// </summary>
internal sealed class ShopItemsPage
{
    public List<CommunityShopItem> robots = new List<CommunityShopItem>();
}
