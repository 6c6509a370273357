using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// The community shop's list service: loads pages as they are asked for, each answered in turn.
/// The pages still out may be cancelled; their answers are then dropped. A failed page's behaviour
/// asks for it again.
/// </summary>
internal sealed class CommunityShopService
{
    private readonly IServiceRequestFactory _requestFactory;
    private readonly List<LoadShopItemsRequest> _active = new List<LoadShopItemsRequest>();

    public CommunityShopService(IServiceRequestFactory requestFactory)
    {
        _requestFactory = requestFactory;
    }

    public bool HasActiveRequests()
    {
        return _active.Count > 0;
    }

    public void CancelRequests()
    {
        _active.Clear();
    }

    public void LoadPage(ShopItemsFilter filter, Action<ShopItemsPage> onLoaded, Action<ServiceBehaviour> onFailed)
    {
        LoadShopItemsRequest request = _requestFactory.Create<LoadShopItemsRequest, ShopItemsFilter>(filter);
        _active.Add(request);
        request.SetAnswer(new ServiceAnswer<ShopItemsPage>(page =>
        {
            if (_active.Remove(request))
            {
                onLoaded(page);
            }
        }, behaviour =>
        {
            if (_active.Remove(request))
            {
                behaviour.MainBehaviour = () => LoadPage(filter, onLoaded, onFailed);
                onFailed(behaviour);
            }
        }));
        request.Execute();
    }
}
