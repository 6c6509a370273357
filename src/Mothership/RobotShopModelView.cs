using System;
using System.Globalization;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// A community robot's details, with the buttons to close them, buy the robot with either
    /// currency, step to the previous or next robot, take the player's own robot out of the shop
    /// and report it; an admin also gets the buttons to feature, hide and restore it. The details
    /// close when the list changes under them: a submission taken out, a report, a feature changed.
    /// </summary>
    internal sealed class RobotShopModelView : MonoBehaviour, IInjectionAware
    {
        public const string COST_NUMBER_FORMAT = "#,0";
        public static readonly CultureInfo COST_CULTURE_INFO = CultureInfo.InvariantCulture;

        public RobotShopPopUpCommunityItemView itemView;
        public UIButton closeButton;
        public UIButton buyRPButton;
        public UIButton buyGCButton;
        public UIButton previousButton;
        public UIButton nextButton;
        public UIButton featureButton;
        public UIButton hideButton;
        public UIButton restoreButton;
        public UIButton removeButton;
        public UIButton reportButton;
        public UIInput reportInput;

        public event Action OnCloseRequestedEvent = delegate { };
        public event Action OnBuyRPRobotRequestedEvent = delegate { };
        public event Action OnBuyGCRobotRequestedEvent = delegate { };
        public event Action OnDevOnlySetFeaturedRequestedEvent = delegate { };
        public event Action OnDevOnlyHideFeaturedRequestedEvent = delegate { };
        public event Action OnDevOnlyRestoreFeaturedRequestedEvent = delegate { };
        public event Action OnRemovePlayerShopSubmissionRequestedEvent = delegate { };
        public event Action<string> OnReportAbuseRequestedEvent = delegate { };
        public event Action OnPreviousRobotRequestedEvent = delegate { };
        public event Action OnNextRobotRequestedEvent = delegate { };

        [Inject]
        internal ItemUnlockChecker UnlockRules { private get; set; }

        [Inject]
        internal PlayerEventSource ShopEvents { private get; set; }

        void IInjectionAware.OnDependenciesInjected()
        {
            ShopEvents.AddSubmissionRemovedListener(() => gameObject.SetActive(false));
            ShopEvents.AddFeaturedChangedListener(() => gameObject.SetActive(false));
        }

        private void Awake()
        {
            EventDelegate.Add(closeButton.onClick, () =>
            {
                gameObject.SetActive(false);
                OnCloseRequestedEvent();
            });
            EventDelegate.Add(buyRPButton.onClick, () => OnBuyRPRobotRequestedEvent());
            EventDelegate.Add(buyGCButton.onClick, () => OnBuyGCRobotRequestedEvent());
            EventDelegate.Add(previousButton.onClick, () => OnPreviousRobotRequestedEvent());
            EventDelegate.Add(nextButton.onClick, () => OnNextRobotRequestedEvent());
            EventDelegate.Add(featureButton.onClick, () => OnDevOnlySetFeaturedRequestedEvent());
            EventDelegate.Add(hideButton.onClick, () => OnDevOnlyHideFeaturedRequestedEvent());
            EventDelegate.Add(restoreButton.onClick, () => OnDevOnlyRestoreFeaturedRequestedEvent());
            EventDelegate.Add(removeButton.onClick, () => OnRemovePlayerShopSubmissionRequestedEvent());
            EventDelegate.Add(reportButton.onClick, () => OnReportAbuseRequestedEvent(reportInput.value));
        }

        public void ShowRobot(CommunityShopItem robot, bool previousNextButtonsAreActive)
        {
            gameObject.SetActive(true);
            itemView.Bind(robot);
            previousButton.gameObject.SetActive(previousNextButtonsAreActive);
            nextButton.gameObject.SetActive(previousNextButtonsAreActive);
            featureButton.gameObject.SetActive(UnlockRules.isAdmin);
            hideButton.gameObject.SetActive(UnlockRules.isAdmin);
            restoreButton.gameObject.SetActive(UnlockRules.isAdmin);
            removeButton.gameObject.SetActive(robot.isOwn);
            reportInput.value = string.Empty;
        }
    }
}
