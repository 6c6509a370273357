using System;
using System.Collections.Generic;
using PlayerIOClient;
using Svelto.Context;
using UnityEngine;

/// <summary>
/// The player's wallet: the balance in both currencies as the server last told it, loaded when the
/// context is up and at each refresh, and the purchase being confirmed (its soft currency cost and
/// the cubes it buys in each currency). A listener hears the balance as it registers, once the
/// balance is known, then at each refresh.
/// </summary>
internal sealed class PlayerWallet : ServiceRequestBase, IWallet, IWaitForFrameworkInitialization
{
    private readonly Dictionary<CurrencyType, uint> _cubes = new Dictionary<CurrencyType, uint>();
    private Balance _balance;
    private uint _scCost;
    private Action<uint, uint> _onChanged = delegate { };

    public Color RedTextColor = Color.red;
    public Color GreenTextColor = Color.green;

    public PlayerWallet() : base(ErrorCode2.LOAD_WALLET)
    {
    }

    public Balance GetBalance()
    {
        return _balance ?? new Balance();
    }

    public uint GetSCCost()
    {
        return _scCost;
    }

    public uint GetNumCubes(CurrencyType currency)
    {
        uint cubes;
        _cubes.TryGetValue(currency, out cubes);
        return cubes;
    }

    public void SetPurchase(uint scCost, CurrencyType currency, uint cubes)
    {
        _scCost = scCost;
        _cubes.Clear();
        _cubes[currency] = cubes;
    }

    public void AddWalletChangedListener(Action<uint, uint> listener)
    {
        _onChanged += listener;
        if (_balance != null)
        {
            listener(_balance.softCurrency, _balance.hardCurrency);
        }
    }

    public void RemoveWalletChangedListener(Action<uint, uint> listener)
    {
        _onChanged -= listener;
    }

    public void RefreshBalance()
    {
        Execute();
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RefreshBalance();
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadWallet");
    }

    protected override void HandleResponse(Message response)
    {
        var balance = new Balance { softCurrency = response.GetUInt(0), hardCurrency = response.GetUInt(1) };
        onSuccess = () =>
        {
            _balance = balance;
            _onChanged(balance.softCurrency, balance.hardCurrency);
        };
    }
}
