using System;
using System.Collections.Generic;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// The garage view's state: it loads the player's bays into the garage view, selects, renames and
/// buys them through the server, and tells its listeners which bay is current. View updates run
/// through it, and it tells whether banners may show over the view.
/// </summary>
internal sealed class ViewStateService : IGarageCommands, IGaragePurchaseFlow, IGarageContext, IWaitForFrameworkInitialization
{
    private bool _bannersAllowed = true;
    private GarageView _view;
    private GarageData _garage;
    private uint _slotLimit;
    private bool _purchaseStarted;
    private Action<GarageSlotDependency> _onGarageSlotChanged = delegate { };
    private Action<uint> _onGarageSlotRemoved = delegate { };
    private Action _onGarageChanged = delegate { };

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    public void RunViewUpdate(Action update)
    {
        update();
    }

    public bool AreBannersAllowed()
    {
        return _bannersAllowed;
    }

    public void SetView(GarageView view)
    {
        _view = view;
        if (view != null)
        {
            view.SetGarageCommands(this);
            view.SetPurchaseFlow(this);
        }
    }

    /// <summary>
    /// The listener hears of the current bay when the garage loads and whenever another is
    /// selected.
    /// </summary>
    public void AddGarageSlotChangedListener(Action<GarageSlotDependency> listener)
    {
        _onGarageSlotChanged += listener;
    }

    public void AddGarageSlotRemovedListener(Action<uint> listener)
    {
        _onGarageSlotRemoved += listener;
    }

    /// <summary>
    /// The listener hears each time the garage is loaded.
    /// </summary>
    public void AddGarageChangedListener(Action listener)
    {
        _onGarageChanged += listener;
    }

    // A robot with a mega seat may not be uploaded to the shop (1); any other may (0).
    public uint GetUploadBlockReason()
    {
        return CurrentSlot().hasMegaSeat ? 1u : 0u;
    }

    public uint GetSelectedRobotId()
    {
        return CurrentSlot().machineId;
    }

    public uint GetSelectedRobotCubeCount()
    {
        return CurrentSlot().numberCubes;
    }

    public string GetSelectedRobotName()
    {
        return CurrentSlot().name;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RequestFactory.Create<LoadGarageSlotLimitRequest>().SetAnswer(new ServiceAnswer<uint>(limit =>
        {
            _slotLimit = limit;
            LoadGarage(true);
        })).Execute();
    }

    private void LoadGarage(bool announce)
    {
        RequestFactory.Create<LoadGarageDataRequest>().SetAnswer(new ServiceAnswer<GarageData>(garage =>
        {
            _garage = garage;
            if (_view != null)
            {
                _view.SetGarageData(garage.slots, garage.currentGarage, _slotLimit);
                _view.SetCurrentGarageData(garage.currentGarage, CurrentSlot());
                // Showing places the row anew, so a view already showing keeps its place.
                if (!_view.IsActive())
                {
                    _view.Show();
                }
            }
            if (announce)
            {
                _onGarageSlotChanged(CurrentSlot());
            }
            _onGarageChanged();
        })).Execute();
    }

    private GarageSlotDependency CurrentSlot()
    {
        return _garage.slots[(int)_garage.currentGarage];
    }

    public void SelectGarage(uint garageSlot)
    {
        RequestFactory.Create<SelectGarageRequest, uint>(garageSlot).SetAnswer(new ServiceAnswer(() =>
        {
            _garage.currentGarage = garageSlot;
            _view.SetCurrentGarageData(garageSlot, CurrentSlot());
            _onGarageSlotChanged(CurrentSlot());
        }, null)).Execute();
    }

    public void RenameRobot(string robotName)
    {
        RequestFactory.Create<RenameRobotRequest, string>(robotName).SetAnswer(new ServiceAnswer(() =>
        {
            CurrentSlot().name = robotName;
            _view.SetCurrentGarageData(_garage.currentGarage, CurrentSlot());
        }, null)).Execute();
    }

    public string GetRobotName()
    {
        return CurrentSlot().name;
    }

    // A name is typed from scratch: focusing the field empties it.
    public void OnRobotNameFocused(GameObject input, bool focused)
    {
        if (focused)
        {
            _view.robotNameInput.value = string.Empty;
        }
    }

    public void StartPurchase()
    {
        _purchaseStarted = true;
        _view.ShowConfirmationDialog(_garage.garageSlotCost);
    }

    // The wallet pays on the server; a new bay shows once the garage is loaded again.
    public void ConfirmPurchase()
    {
        if (!_purchaseStarted)
        {
            return;
        }
        _purchaseStarted = false;
        RequestFactory.Create<BuyGarageSlotRequest>().SetAnswer(new ServiceAnswer<bool>(bought =>
        {
            _view.CloseConfirmationDialog();
            if (bought)
            {
                LoadGarage(false);
            }
            else
            {
                _view.ShowNotEnoughMoneyDialog();
            }
        })).Execute();
    }

    public void CancelPurchase()
    {
        _purchaseStarted = false;
    }

    public void ClosePurchaseDialog()
    {
        _view.CloseConfirmationDialog();
        _view.CloseNotEnoughMoneyDialog();
    }
}
