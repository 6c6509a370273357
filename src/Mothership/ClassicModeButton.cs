/*
 * A menu button for starting a classic-mode battle. Awake registers the MegabotCpuTooLow and
 * RankingTooLowLocked lock states with their keys in a ModeButtonView. The current
 * ClassicAvailability state is shown on enable, and outside callers can push a state through
 * SetButtonState. A click starts play only when the state is Enabled, choosing ClassicMode before
 * toggling the countdown screen.
 */
using Svelto.IoC;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Mothership
{
    public class ClassicModeButton : MonoBehaviour
    {
        private ModeButtonView buttonStateManager;
        public GameObject lockGameObject;
        public UILabel lockInfoLabel;

        [Inject]
        internal GuiScreenManager Navigator { private get; set; }

        [Inject]
        internal GameModeSelector ModeSelector { private get; set; }

        [Inject]
        internal ClassicAvailability Availability { private get; set; }

        public string megabotCpuTooLowKey = "BUTTON.BATTLE_SINGLE.DISABLED.MEGABOT";

        public string robotRankTooLowKey = "BUTTON.BATTLE_MULTI_RANKED.DISABLED.INSUFFICIENT_RANK";

        public void SetButtonState(GameModeAvailabilityState state)
        {
            // Unlike the ranked button, this applies the state even while the object is inactive
            // in the hierarchy.
            buttonStateManager.ActivateButton(state);
        }

        private void Awake()
        {
            buttonStateManager = new ModeButtonView(GetComponents<UIButton>(), lockGameObject, lockInfoLabel);
            buttonStateManager.AddLockedModeState(GameModeAvailabilityState.MegabotCpuTooLow, megabotCpuTooLowKey);
            // This reuses the ranked rank-too-low key by default.
            buttonStateManager.AddLockedModeState(GameModeAvailabilityState.RankingTooLowLocked, robotRankTooLowKey);
        }

        // The state may have changed while the button was hidden (behind a dialogue).
        private void OnEnable()
        {
            buttonStateManager.ActivateButton(Availability.GetCurrentGameMode());
        }

        private void OnClick()
        {
            // The mode is set first, so it is already chosen when the countdown screen is toggled.
            if (Availability.GetCurrentGameMode() == GameModeAvailabilityState.Enabled)
            {
                // set the game mode
                ModeSelector.SetChosenGameMode(GameModeType.ClassicMode);

                // start play
                Navigator.ApplyInput(GuiScreens.BattleCountdown, GuiInputType.Toggle);
            }
        }
    }
}
