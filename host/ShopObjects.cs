// The community robot shop as the mothership scene holds it: under the RobotShop screen the list (rows made from a hidden template, filters,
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

        static UILabel Label(string name, Component parent)
        {
            return Add<UILabel>(name, parent.transform);
        }

        static UIButton Button(string name, Component parent, EventDelegate.Callback onClick = null)
        {
            UIButton button = Add<UIButton>(name, parent.transform);
            if (onClick != null)
            {
                EventDelegate.Add(button.onClick, onClick);
            }
            return button;
        }

        static UIPopupList Popup(string name, Component parent, params string[] items)
        {
            UIPopupList popup = Add<UIPopupList>(name, parent.transform);
            popup.items.AddRange(items);
            popup.value = items.Length > 0 ? items[0] : null;
            return popup;
        }

        static RobotShopFilterView Filter(string name, Component parent)
        {
            return Popup(name, parent).gameObject.AddComponent<RobotShopFilterView>();
        }

        static UIInput Input(string name, Component parent)
        {
            UIInput input = Add<UIInput>(name, parent.transform);
            input.label = Label("Label", input);
            return input;
        }

        static RobotShopRating Rating(string name, Component parent)
        {
            RobotShopRating rating = Add<RobotShopRating>(name, parent.transform);
            rating.label = rating.gameObject.AddComponent<UILabel>();
            return rating;
        }

        static T Hidden<T>(T component) where T : Component
        {
            component.gameObject.SetActive(false);
            return component;
        }

        public static void Add(Transform root)
        {
            Transform shop = root.Find("RobotShop");
            RobotShopCommunityListView list = Add<RobotShopCommunityListView>("CommunityList", shop);
            list.itemTemplate = new GameObject("ShopItem");
            Transform row = list.itemTemplate.transform;
            row.SetParent(list.transform, false);
            foreach (string label in new[] { "Name", "Creator", "Tier", "Cost" })
            {
                Label(label, row);
            }
            var kinds = new[] { RobotShopItemBroadcaster.MessageType.Preview, RobotShopItemBroadcaster.MessageType.BuyRP, RobotShopItemBroadcaster.MessageType.BuyGC };
            foreach (RobotShopItemBroadcaster.MessageType kind in kinds)
            {
                Add<RobotShopItemBroadcaster>(kind == kinds[0] ? "PreviewButton" : kind + "Button", row).messageType = kind;
            }
            row.gameObject.SetActive(false);
            list.earningButton = Button("CollectEarningsButton", list);
            list.earningsLabel = Label("Earnings", list);
            list.walletLabel = Label("Wallet", list);
            list.nextPageButton = Button("NextPageButton", list);
            CollectedEarningsPopup earnings = list.earningsPopup = Add<CollectedEarningsPopup>("CollectedEarningsPopup", list.transform);
            earnings.salesCountLabel = Label("SalesCount", earnings);
            earnings.salesEarningsLabel = Label("SalesEarnings", earnings);
            earnings.rentalCountLabel = Label("RentalCount", earnings);
            earnings.rentalEarningsLabel = Label("RentalEarnings", earnings);
            Button("CloseEarningsButton", earnings, earnings.Hide);
            Hidden(earnings);
            list.sortFilter = Filter("SortFilter", list);
            list.movementFilter = Filter("MovementFilter", list);
            list.weaponFilter = Filter("WeaponFilter", list);
            list.searchFieldFilter = Filter("SearchFieldFilter", list);
            list.searchModeFilter = Filter("SearchModeFilter", list);
            list.rarityFilter = Popup("RarityFilter", list, "All", "Common", "Rare", "Epic", "Legendary");
            list.classRowFilter = Popup("ClassRowFilter", list, "All", "Light", "Heavy");
            list.classColumnFilter = Popup("ClassColumnFilter", list, "All", "Attack", "Support");
            list.tierFilter = Popup("TierFilter", list, "All");
            list.searchInput = Input("SearchInput", list);

            RobotShopModelView details = Hidden(Add<RobotShopModelView>("RobotDetails", shop));
            RobotShopPopUpCommunityItemView item = details.itemView = Add<RobotShopPopUpCommunityItemView>("ItemPopup", details.transform);
            item.title = Label("Title", item);
            item.description = Label("Description", item);
            item.cpu = Label("Cpu", item);
            item.rpCost = Label("RpCost", item);
            item.gcCost = Label("GcCost", item);
            item.creator = Label("Creator", item);
            item.styleRating = Rating("StyleRating", item);
            item.combatRating = Rating("CombatRating", item);
            item.levelRequired = Label("LevelRequired", Label("Locked", item));
            item.lockedRoot = item.levelRequired.transform.parent.gameObject;
            item.thumbnail = Add<UITexture>("Thumbnail", item.transform);
            details.closeButton = Button("CloseDetailsButton", details);
            details.buyRPButton = Button("DetailBuyRPButton", details);
            details.buyGCButton = Button("DetailBuyGCButton", details);
            details.previousButton = Button("PreviousButton", details);
            details.nextButton = Button("NextButton", details);
            details.featureButton = Button("FeatureButton", details);
            details.hideButton = Button("HideButton", details);
            details.restoreButton = Button("RestoreButton", details);
            details.removeButton = Button("RemoveSubmissionButton", details);
            details.reportButton = Button("ReportButton", details);
            details.reportInput = Input("ReportInput", details);

            ShopPurchaseDialog purchase = Hidden(Add<ShopPurchaseDialog>("ShopConfirmDialog", shop));
            ConfirmPurchaseDisplay totals = Add<ConfirmPurchaseDisplay>("ConfirmPurchase", purchase.transform);
            totals.numSCCubes = Label("NumSCCubes", totals);
            totals.totalSC = Label("TotalSC", totals);
            totals.numHCCubes = Label("NumHCCubes", totals);
            totals.totalHC = Label("TotalHC", totals);
            Button("ShopConfirmButton", purchase, purchase.Confirm);
            Button("ShopCancelButton", purchase, purchase.Cancel);

            TriggerUploadView trigger = Hidden(Add<TriggerUploadView>("UploadTrigger", root.Find("Garage")));
            trigger.uploadButton = Button("UploadButton", trigger);
            trigger.errorLabel = Label("UploadError", trigger);

            RobotSubmissionView submission = Hidden(Add<RobotSubmissionView>("RobotSubmission", root));
            submission.robotLabel = Label("Robot", submission);
            submission.thumbnail = Add<UITexture>("SubmissionThumbnail", submission.transform);
            submission.nameInput = Input("SubmissionName", submission);
            submission.descriptionInput = Input("SubmissionDescription", submission);
            submission.valueLabel = Label("Value", submission);
            submission.costLabel = Label("UploadCost", submission);
            submission.premiumLabel = Label("Premium", submission);
            submission.uploadButton = Button("SubmitRobotButton", submission);
            submission.cancelButton = Button("CancelSubmissionButton", submission);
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
