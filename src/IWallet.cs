using System;

/// <summary>
/// The player's balance in soft and hard currency, and who hears of it.
/// </summary>
internal interface IWallet
{
    void AddWalletChangedListener(Action<uint, uint> listener);

    void RemoveWalletChangedListener(Action<uint, uint> listener);

    void RefreshBalance();
}
