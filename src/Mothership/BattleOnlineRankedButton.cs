/*
 * A menu button for starting a ranked battle. Awake builds a ModeButtonView that maps two locked
 * availability states to localisation keys. OnEnable and SetButtonState push an availability state
 * into that view. A click asks the injected RankedAvailability again and, only when the answer is
 * Enabled, picks the Ranked mode and toggles the countdown screen.
 */
using Svelto.IoC;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Mothership
{
    public class BattleOnlineRankedButton : MonoBehaviour
    {
        private ModeButtonView buttonStateManager;
        public GameObject lockGameObject;
        public UILabel lockInfoLabel;

        [Inject]
        internal GuiScreenManager Navigator { private get; set; }

        [Inject]
        internal GameModeSelector ModeSelector { private get; set; }

        [Inject]
        internal RankedAvailability Availability { private get; set; }

        public string megabotNotAllowedKey = "BUTTON.BATTLE_MULTI_RANKED.DISABLED.MEGABOT";

        public string robotRankTooLowKey = "BUTTON.BATTLE_MULTI_RANKED.DISABLED.INSUFFICIENT_RANK";

        public void SetButtonState(GameModeAvailabilityState state)
        {
            // A state sent while the button is hidden is dropped, and OnEnable reapplies the
            // current one later.
            if (gameObject.activeInHierarchy)
            {
                buttonStateManager.ActivateButton(state);
            }
        }

        private void Awake()
        {
            // Unity runs Awake before OnEnable, so the view exists before OnEnable uses it.
            buttonStateManager = new ModeButtonView(GetComponents<UIButton>(), lockGameObject, lockInfoLabel);
            // Key fields are read here, so inspector edits must be in place before Awake.
            buttonStateManager.AddLockedModeState(GameModeAvailabilityState.MegabotNotAllowed, megabotNotAllowedKey);
            buttonStateManager.AddLockedModeState(GameModeAvailabilityState.RankingTooLowLocked, robotRankTooLowKey);
        }

        // The state may have changed while the button was hidden (behind a dialogue).
        private void OnEnable()
        {
            buttonStateManager.ActivateButton(Availability.GetCurrentGameMode());
        }

        private void OnClick()
        {
            // The state is checked again at click time, so a locked button ignores clicks even if
            // its look is stale.
            if (Availability.GetCurrentGameMode() == GameModeAvailabilityState.Enabled)
            {
                // set the game mode
                ModeSelector.SetChosenGameMode(GameModeType.Ranked);

                // start play
                Navigator.ApplyInput(GuiScreens.BattleCountdown, GuiInputType.Toggle);
            }
        }
    }
}
