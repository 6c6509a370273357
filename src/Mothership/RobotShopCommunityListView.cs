using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;
using Wintellect.PowerCollections;

namespace Mothership
{
    /// <summary>
    /// The community shop's list: a row a robot (name, creator, tier and costs) whose buttons
    /// preview or buy it, the filter widgets, the next page button, the earnings and the wallet.
    /// Showing it tells the shop that it opened.
    /// </summary>
    internal sealed class RobotShopCommunityListView : MonoBehaviour, IChainListener
    {
        public GameObject itemTemplate;
        public UIButton earningButton;
        public UILabel earningsLabel;
        public UILabel walletLabel;
        public UIButton nextPageButton;
        public CollectedEarningsPopup earningsPopup;
        public RobotShopFilterView sortFilter;
        public RobotShopFilterView movementFilter;
        public RobotShopFilterView weaponFilter;
        public RobotShopFilterView searchFieldFilter;
        public RobotShopFilterView searchModeFilter;
        public UIPopupList rarityFilter;
        public UIPopupList classRowFilter;
        public UIPopupList classColumnFilter;
        public UIPopupList tierFilter;
        public UIInput searchInput;

        private readonly List<GameObject> _rows = new List<GameObject>();
        private Action<uint> _onSelect;
        private Action<uint> _onBuyRP;
        private Action<uint> _onBuyGC;
        private Action<ShopFilterSelection> _onFrameFilterChanged;
        private Action<ShopFilterSelection> _onRarityFilterChanged;
        private Action _onNextPage;

        public event Action OnClaimCommunityShopEarningsEvent = delegate { };

        [Inject]
        internal PlayerEventSource ShopEvents { private get; set; }

        [Inject]
        internal IWallet Wallet { private get; set; }

        public void SetSelectListener(Action<uint> onSelect)
        {
            _onSelect = onSelect;
        }

        public void SetBuyRPListener(Action<uint> onBuyRP)
        {
            _onBuyRP = onBuyRP;
        }

        public void SetBuyGCListener(Action<uint> onBuyGC)
        {
            _onBuyGC = onBuyGC;
        }

        public void SetFrameFilterListener(Action<ShopFilterSelection> onFrameFilterChanged)
        {
            _onFrameFilterChanged = onFrameFilterChanged;
        }

        public void SetRarityFilterListener(Action<ShopFilterSelection> onRarityFilterChanged)
        {
            _onRarityFilterChanged = onRarityFilterChanged;
        }

        public void SetNextPageListener(Action onNextPage)
        {
            _onNextPage = onNextPage;
        }

        private void OnEnable()
        {
            ShopEvents.NotifyShopShown();
        }

        private void Start()
        {
            sortFilter.InitSortModeOptions(selection => FilterChanged());
            movementFilter.InitMovementTypeOptions(selection => FilterChanged());
            weaponFilter.InitWeaponTypeOptions(selection => FilterChanged());
            searchFieldFilter.InitTextSearchFieldOptions(selection => FilterChanged());
            searchModeFilter.InitTextSearchModeOptions(selection => FilterChanged());
            tierFilter.value = tierFilter.items[0];
            EventDelegate.Add(classRowFilter.onChange, FilterChanged);
            EventDelegate.Add(classColumnFilter.onChange, FilterChanged);
            EventDelegate.Add(tierFilter.onChange, FilterChanged);
            EventDelegate.Add(searchInput.onSubmit, FilterChanged);
            EventDelegate.Add(rarityFilter.onChange, () =>
            {
                _onRarityFilterChanged(Filter());
                FilterChanged();
            });
            EventDelegate.Add(nextPageButton.onClick, () => _onNextPage());
            EventDelegate.Add(earningButton.onClick, () => OnClaimCommunityShopEarningsEvent());
            Wallet.AddWalletChangedListener((softCurrency, hardCurrency) => walletLabel.text = softCurrency + " RP, " + hardCurrency + " GC");
        }

        private void FilterChanged()
        {
            _onFrameFilterChanged(Filter());
        }

        private ShopFilterSelection Filter()
        {
            return new ShopFilterSelection
            {
                classRow = Selection(classRowFilter), classColumn = Selection(classColumnFilter), tier = Selection(tierFilter), sortMode = sortFilter.GetValue(),
                movement = movementFilter.GetValue(), weapon = weaponFilter.GetValue(), searchField = searchFieldFilter.GetValue(), rarity = Selection(rarityFilter),
                searchMode = searchModeFilter.GetValue(), searchText = searchInput.value
            };
        }

        // The selected item's place in the list; the first item stands for none.
        private static uint Selection(UIPopupList list)
        {
            return (uint)Math.Max(0, list.items.IndexOf(list.value));
        }

        public void Listen(object message)
        {
            var notification = message as RobotShopItemBroadcaster.Notification;
            if (notification == null)
            {
                return;
            }
            switch (notification.messageType)
            {
                case RobotShopItemBroadcaster.MessageType.Preview:
                    _onSelect(notification.itemIndex);
                    break;
                case RobotShopItemBroadcaster.MessageType.BuyGC:
                    _onBuyGC(notification.itemIndex);
                    break;
                case RobotShopItemBroadcaster.MessageType.BuyRP:
                    _onBuyRP(notification.itemIndex);
                    break;
            }
        }

        // The tier filter lists the tiers the frames give, after the first item (all tiers).
        public void SetTierFrames(List<TierFrame> tierFrames)
        {
            tierFilter.items.RemoveRange(1, tierFilter.items.Count - 1);
            for (int i = 0; tierFrames != null && i < tierFrames.Count; i++)
            {
                tierFilter.items.Add("T" + (i + 1));
            }
        }

        public void ShowEarnings(ShopEarnings earnings)
        {
            earningsLabel.text = (earnings.buyProfit + earnings.rentProfit) + " RP from " + earnings.buyCount + " sales and " + earnings.rentCount + " rentals";
            earningButton.isEnabled = earnings.buyProfit + earnings.rentProfit > 0u;
        }

        public void ShowCollectedEarningsPopup(uint buyCount, uint rentCount, uint buyProfit, uint rentProfit)
        {
            earningsPopup.Show(buyCount, rentCount, buyProfit, rentProfit);
        }

        public void ShowRobots(BigList<CommunityShopItem> robots, bool hasMorePages)
        {
            foreach (GameObject row in _rows)
            {
                Destroy(row);
            }
            _rows.Clear();
            for (int i = 0; i < robots.Count; i++)
            {
                TransactionOwner robot = robots[i].GetInfo();
                GameObject row = Instantiate(itemTemplate);
                row.transform.SetParent(itemTemplate.transform.parent, false);
                row.name = "ShopItem";
                row.transform.Find("Name").GetComponent<UILabel>().text = robot.name;
                row.transform.Find("Creator").GetComponent<UILabel>().text = robot.creator;
                row.transform.Find("Tier").GetComponent<UILabel>().text = "T" + robot.tier;
                row.transform.Find("Cost").GetComponent<UILabel>().text = robot.discount.GetDiscountedRpCost(robot.rpCost, robot.saleTime) + " RP, "
                    + robot.discount.GetDiscountedGcCost(robot.gcFullCost, robot.gcCost, robot.saleTime) + " GC";
                foreach (RobotShopItemBroadcaster button in row.GetComponentsInChildren<RobotShopItemBroadcaster>(true))
                {
                    button.listener = transform;
                    button.sendValue = (uint)i;
                }
                row.SetActive(true);
                _rows.Add(row);
            }
            nextPageButton.gameObject.SetActive(hasMorePages);
            var names = new List<string>();
            foreach (CommunityShopItem robot in robots)
            {
                names.Add(robot.GetInfo().name);
            }
            Utility.Console.Log("Robot shop: " + string.Join(", ", names) + (hasMorePages ? " (more)" : string.Empty));
        }
    }
}
