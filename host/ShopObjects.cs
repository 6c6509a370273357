// The community robot shop, as the mothership scene holds it: under the RobotShop screen the list (rows made from a hidden template, filters,
// earnings, wallet), a robot's details and the purchase confirmation; the garage's upload button, the upload dialog, the thumbnail maker
// and the loading screen prefab.
using Mothership;
using UnityEngine;

namespace Host
{
    static class ShopObjects
    {
        static T Add<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick = null)
        {
            UIButton button = Add<UIButton>(name, parent);
            if (onClick != null)
            {
                EventDelegate.Add(button.onClick, onClick);
            }
            return button;
        }

        static UIPopupList Popup(string name, Transform parent, params string[] items)
        {
            UIPopupList popup = Add<UIPopupList>(name, parent);
            popup.items.AddRange(items);
            popup.value = items.Length > 0 ? items[0] : null;
            return popup;
        }

        static RobotShopFilterView Filter(string name, Transform parent)
        {
            return Popup(name, parent).gameObject.AddComponent<RobotShopFilterView>();
        }

        static UIInput Input(string name, Transform parent)
        {
            UIInput input = Add<UIInput>(name, parent);
            input.label = Add<UILabel>("Label", input.transform);
            return input;
        }

        static RobotShopItemBroadcaster Broadcaster(string name, Transform parent, RobotShopItemBroadcaster.MessageType type)
        {
            RobotShopItemBroadcaster button = Add<RobotShopItemBroadcaster>(name, parent);
            button.messageType = type;
            return button;
        }

        public static void Add(Transform root)
        {
            Transform shop = root.Find("RobotShop");
            RobotShopCommunityListView list = Add<RobotShopCommunityListView>("CommunityList", shop);
            Transform listRoot = list.transform;
            list.itemTemplate = new GameObject("ShopItem");
            list.itemTemplate.transform.SetParent(listRoot, false);
            foreach (string label in new[] { "Name", "Creator", "Tier", "Cost" })
            {
                Add<UILabel>(label, list.itemTemplate.transform);
            }
            Broadcaster("PreviewButton", list.itemTemplate.transform, RobotShopItemBroadcaster.MessageType.Preview);
            Broadcaster("BuyRPButton", list.itemTemplate.transform, RobotShopItemBroadcaster.MessageType.BuyRP);
            Broadcaster("BuyGCButton", list.itemTemplate.transform, RobotShopItemBroadcaster.MessageType.BuyGC);
            list.itemTemplate.SetActive(false);
            list.earningButton = Button("CollectEarningsButton", listRoot);
            list.earningsLabel = Add<UILabel>("Earnings", listRoot);
            list.walletLabel = Add<UILabel>("Wallet", listRoot);
            list.nextPageButton = Button("NextPageButton", listRoot);
            list.earningsPopup = Add<CollectedEarningsPopup>("CollectedEarningsPopup", listRoot);
            list.earningsPopup.salesCountLabel = Add<UILabel>("SalesCount", list.earningsPopup.transform);
            list.earningsPopup.salesEarningsLabel = Add<UILabel>("SalesEarnings", list.earningsPopup.transform);
            list.earningsPopup.rentalCountLabel = Add<UILabel>("RentalCount", list.earningsPopup.transform);
            list.earningsPopup.rentalEarningsLabel = Add<UILabel>("RentalEarnings", list.earningsPopup.transform);
            Button("CloseEarningsButton", list.earningsPopup.transform, list.earningsPopup.Hide);
            list.earningsPopup.gameObject.SetActive(false);
            list.sortFilter = Filter("SortFilter", listRoot);
            list.movementFilter = Filter("MovementFilter", listRoot);
            list.weaponFilter = Filter("WeaponFilter", listRoot);
            list.searchFieldFilter = Filter("SearchFieldFilter", listRoot);
            list.searchModeFilter = Filter("SearchModeFilter", listRoot);
            list.rarityFilter = Popup("RarityFilter", listRoot, "All", "Common", "Rare", "Epic", "Legendary");
            list.classRowFilter = Popup("ClassRowFilter", listRoot, "All", "Light", "Heavy");
            list.classColumnFilter = Popup("ClassColumnFilter", listRoot, "All", "Attack", "Support");
            list.tierFilter = Popup("TierFilter", listRoot, "All");
            list.searchInput = Input("SearchInput", listRoot);

            RobotShopModelView details = Add<RobotShopModelView>("RobotDetails", shop);
            Transform detailsRoot = details.transform;
            details.itemView = Add<RobotShopPopUpCommunityItemView>("ItemPopup", detailsRoot);
            Transform popup = details.itemView.transform;
            details.itemView.title = Add<UILabel>("Title", popup);
            details.itemView.description = Add<UILabel>("Description", popup);
            details.itemView.cpu = Add<UILabel>("Cpu", popup);
            details.itemView.rpCost = Add<UILabel>("RpCost", popup);
            details.itemView.gcCost = Add<UILabel>("GcCost", popup);
            details.itemView.creator = Add<UILabel>("Creator", popup);
            details.itemView.styleRating = Add<RobotShopRating>("StyleRating", popup);
            details.itemView.styleRating.label = details.itemView.styleRating.gameObject.AddComponent<UILabel>();
            details.itemView.combatRating = Add<RobotShopRating>("CombatRating", popup);
            details.itemView.combatRating.label = details.itemView.combatRating.gameObject.AddComponent<UILabel>();
            details.itemView.lockedRoot = new GameObject("Locked");
            details.itemView.lockedRoot.transform.SetParent(popup, false);
            details.itemView.levelRequired = Add<UILabel>("LevelRequired", details.itemView.lockedRoot.transform);
            details.itemView.thumbnail = Add<UITexture>("Thumbnail", popup);
            details.closeButton = Button("CloseDetailsButton", detailsRoot);
            details.buyRPButton = Button("DetailBuyRPButton", detailsRoot);
            details.buyGCButton = Button("DetailBuyGCButton", detailsRoot);
            details.previousButton = Button("PreviousButton", detailsRoot);
            details.nextButton = Button("NextButton", detailsRoot);
            details.featureButton = Button("FeatureButton", detailsRoot);
            details.hideButton = Button("HideButton", detailsRoot);
            details.restoreButton = Button("RestoreButton", detailsRoot);
            details.removeButton = Button("RemoveSubmissionButton", detailsRoot);
            details.reportButton = Button("ReportButton", detailsRoot);
            details.reportInput = Input("ReportInput", detailsRoot);
            details.gameObject.SetActive(false);

            wb purchase = Add<wb>("ShopConfirmDialog", shop);
            ConfirmPurchaseDisplay totals = Add<ConfirmPurchaseDisplay>("ConfirmPurchase", purchase.transform);
            totals.numSCCubes = Add<UILabel>("NumSCCubes", totals.transform);
            totals.totalSC = Add<UILabel>("TotalSC", totals.transform);
            totals.numHCCubes = Add<UILabel>("NumHCCubes", totals.transform);
            totals.totalHC = Add<UILabel>("TotalHC", totals.transform);
            Button("ShopConfirmButton", purchase.transform, purchase.Confirm);
            Button("ShopCancelButton", purchase.transform, purchase.Cancel);
            purchase.gameObject.SetActive(false);

            TriggerUploadView trigger = Add<TriggerUploadView>("UploadTrigger", root.Find("Garage"));
            trigger.uploadButton = Button("UploadButton", trigger.transform);
            trigger.errorLabel = Add<UILabel>("UploadError", trigger.transform);
            trigger.gameObject.SetActive(false);

            RobotSubmissionView submission = Add<RobotSubmissionView>("RobotSubmission", root);
            submission.robotLabel = Add<UILabel>("Robot", submission.transform);
            submission.thumbnail = Add<UITexture>("SubmissionThumbnail", submission.transform);
            submission.nameInput = Input("SubmissionName", submission.transform);
            submission.descriptionInput = Input("SubmissionDescription", submission.transform);
            submission.valueLabel = Add<UILabel>("Value", submission.transform);
            submission.costLabel = Add<UILabel>("UploadCost", submission.transform);
            submission.premiumLabel = Add<UILabel>("Premium", submission.transform);
            submission.uploadButton = Button("SubmitRobotButton", submission.transform);
            submission.cancelButton = Button("CancelSubmissionButton", submission.transform);
            submission.gameObject.SetActive(false);
            Add<Mothership.Garage.Thumbnail.ThumbnailCreator>("ThumbnailCreator", root);

            Resources.prefabs[ResourcesUtils.Strings.INTERFACE_SCREENS_LOADINGSCREEN] = () =>
            {
                GenericLoadingScreen loading = new GameObject("LoadingScreen").AddComponent<GenericLoadingScreen>();
                loading.label = loading.gameObject.AddComponent<UILabel>();
                return loading.gameObject;
            };
        }
    }
}
