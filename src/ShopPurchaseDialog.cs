using Mothership;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// The purchase of a community robot: the confirmation dialog shows the wallet's totals with the
/// robot's cost; confirmed, the robot is bought on the server. A refused purchase shows the
/// error window.
/// </summary>
internal sealed class ShopPurchaseDialog : MonoBehaviour
{
    private RobotShopTransaction _pending;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal PlayerWallet Wallet { private get; set; }

    [Inject]
    internal RobotShopLoadingPresenter LoadingPresenter { private get; set; }

    public void Show(RobotShopTransaction transaction)
    {
        _pending = transaction;
        TransactionOwner robot = transaction.GetOwner();
        if (transaction.GetTransactionType() == RobotShopTransactionType.RPPurchase)
        {
            Wallet.SetPurchase((uint)robot.discount.GetDiscountedRpCost(robot.rpCost, robot.saleTime), CurrencyType.SC, robot.cubes);
        }
        else
        {
            Wallet.SetPurchase(0u, CurrencyType.HC, robot.cubes);
        }
        // Opened anew, so the totals are refreshed.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Confirm()
    {
        gameObject.SetActive(false);
        LoadingPresenter.NotifyLoading();
        TransactionOwner robot = _pending.GetOwner();
        RequestFactory.Create<BuyShopRobotRequest, RobotShopTransaction>(_pending).SetAnswer(new ServiceAnswer<bool>(bought =>
        {
            LoadingPresenter.NotifyLoadingDone();
            Utility.Console.Log("Robot shop: bought " + robot.name);
            Wallet.RefreshBalance();
        }, behaviour =>
        {
            LoadingPresenter.NotifyLoadingDone();
            ErrorWindow.ShowStandardErrorWindow(behaviour);
        })).Execute();
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
