namespace Mothership
{
    /// <summary>
    /// Buying a new garage bay: started, then confirmed or cancelled, with its dialog.
    /// </summary>
    internal interface IGaragePurchaseFlow
    {
        void StartPurchase();

        void ConfirmPurchase();

        void CancelPurchase();

        void ClosePurchaseDialog();
    }
}
