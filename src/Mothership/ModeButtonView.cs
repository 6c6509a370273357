using System.Collections.Generic;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// A battle-mode button's look: enabled, or disabled with its lock and the text of the reason.
    /// A state without a reason enables the button.
    /// </summary>
    internal sealed class ModeButtonView
    {
        private readonly UIButton[] _buttons;
        private readonly GameObject _lock;
        private readonly UILabel _lockLabel;
        private readonly Dictionary<GameModeAvailabilityState, string> _reasonKeys = new Dictionary<GameModeAvailabilityState, string>();

        public ModeButtonView(UIButton[] buttons, GameObject lockGameObject, UILabel lockInfoLabel)
        {
            _buttons = buttons;
            _lock = lockGameObject;
            _lockLabel = lockInfoLabel;
        }

        public void AddLockedModeState(GameModeAvailabilityState state, string reasonKey)
        {
            _reasonKeys[state] = reasonKey;
        }

        public void ActivateButton(GameModeAvailabilityState state)
        {
            string reasonKey;
            bool locked = _reasonKeys.TryGetValue(state, out reasonKey);
            foreach (UIButton button in _buttons)
            {
                button.isEnabled = !locked;
            }
            _lock.SetActive(locked);
            if (locked)
            {
                _lockLabel.text = Localization.Get(reasonKey);
            }
        }
    }
}
