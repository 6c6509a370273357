using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// Tells whether the player is an admin, who may take admin-only items and run the shop's
/// developer actions: the account's developer mark, loaded when the context is up.
/// </summary>
internal sealed class ItemUnlockChecker : IWaitForFrameworkInitialization
{
    public bool isAdmin;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RequestFactory.Create<DataFetchRequest>().SetAnswer(new ServiceAnswer<ServiceResponse>(marks => isAdmin = marks.IsDeveloper)).Execute();
    }
}
