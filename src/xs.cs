using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// The community shop's list service: loads pages as they are asked for, each answered in turn.
/// The pages still out may be cancelled; their answers are then dropped. A failed page's behaviour
/// asks for it again.
/// </summary>
internal sealed class xs
{
    private readonly IServiceRequestFactory _requestFactory;
    private readonly List<LoadShopItemsRequest> _active = new List<LoadShopItemsRequest>();

    public xs(IServiceRequestFactory requestFactory)
    {
        _requestFactory = requestFactory;
    }

    public bool kke()
    {
        return _active.Count > 0;
    }

    public void kki()
    {
        _active.Clear();
    }

    public void kkh(agx filter, Action<bdq> onLoaded, Action<ServiceBehaviour> onFailed)
    {
        LoadShopItemsRequest request = _requestFactory.Create<LoadShopItemsRequest, agx>(filter);
        _active.Add(request);
        request.SetAnswer(new ServiceAnswer<bdq>(page =>
        {
            if (_active.Remove(request))
            {
                onLoaded(page);
            }
        }, behaviour =>
        {
            if (_active.Remove(request))
            {
                behaviour.MainBehaviour = () => kkh(filter, onLoaded, onFailed);
                onFailed(behaviour);
            }
        }));
        request.Execute();
    }
}
