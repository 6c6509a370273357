using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// The bar over the garage's screens. Its style hides it or shows it; opening it as a screen
    /// gives it the focus. The build-mode button shows while build mode is enabled.
    /// </summary>
    internal sealed class TopBar : MonoBehaviour
    {
        public GameObject buildModeButton;
        public GameObject leagueActiveButton;
        public GameObject leagueInactiveButton;

        private bool _open;

        public void Show()
        {
            _open = true;
        }

        public void Hide()
        {
            _open = false;
        }

        public bool IsActive()
        {
            return _open;
        }

        public void SetDisplayStyle(TopBarStyle style)
        {
            gameObject.SetActive(style != TopBarStyle.OffScreen);
        }

        public void EnableBuildMode(bool enabled)
        {
            buildModeButton.SetActive(enabled);
        }

        public bool BuildModeEnabled()
        {
            return buildModeButton.activeSelf;
        }
    }
}
