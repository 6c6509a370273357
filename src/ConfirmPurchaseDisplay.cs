/*
 * On each enable, shows what the injected wallet would hold after a purchase: the soft-currency
 * balance minus the cost, SC cubes minus SellSC cubes, and the unchanged hard-currency balance and
 * HC cube count. Wallet must be injected before the object is enabled, because Refresh reads it
 * immediately.
 */
using UnityEngine;

public sealed class ConfirmPurchaseDisplay : MonoBehaviour
{
    public UILabel numSCCubes;
    public UILabel totalSC;

    public UILabel numHCCubes;
    public UILabel totalHC;

    [Svelto.IoC.Inject]
    internal PlayerWallet Wallet { private get; set; }

	// ================================================================================================================
	void Start()
    {
    }


    // ================================================================================================================
    void OnEnable()
    {
        Refresh();
    }


    // ================================================================================================================
    void Refresh()
    {
        // Subtracts in whichever order gives a non-negative number and prefixes a shortfall with
        // "-", so a balance of 100 against a cost of 150 shows "-50".
        if (Wallet.GetBalance().softCurrency >= Wallet.GetSCCost())
        {
            totalSC.text = (Wallet.GetBalance().softCurrency - Wallet.GetSCCost()).ToString();
        }
        else
        {
            totalSC.text = "-" + (Wallet.GetSCCost() - Wallet.GetBalance().softCurrency).ToString();
        }


        if (Wallet.GetNumCubes(CurrencyType.SC) >= Wallet.GetNumCubes(CurrencyType.SellSC))
        {
            numSCCubes.text = (Wallet.GetNumCubes(CurrencyType.SC) - 
                Wallet.GetNumCubes(CurrencyType.SellSC)).ToString() + 
                " / " + Localizer<LocalizedKey>.GetInstance().Translate("u_d");
        }
        else
        {
            numSCCubes.text = "-" + 
                (Wallet.GetNumCubes(CurrencyType.SellSC) - 
                Wallet.GetNumCubes(CurrencyType.SC)).ToString() + 
                " / " + Localizer<LocalizedKey>.GetInstance().Translate("u_d");
        }


        totalHC.text = Wallet.GetBalance().hardCurrency.ToString();
        numHCCubes.text = Wallet.GetNumCubes(CurrencyType.HC).ToString() + 
            " / " + Localizer<LocalizedKey>.GetInstance().Translate("u_d");

        // These colors are set regardless of whether the results are positive or negative.
        totalSC.color = Wallet.RedTextColor;
        numSCCubes.color = Wallet.GreenTextColor;
    }
}
