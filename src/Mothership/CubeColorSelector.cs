/*
 * Copies the colour of the cube under the crosshair into the holder's current palette id. Keyboard
 * input arrives through Update, and character input arrives through HandleCharacterInput. Both
 * feed menuFrameHasChanged, which copies and plays a sound when asked and a cube is highlighted.
 */
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    public class CubeColorSelector : MonoBehaviour
    {
        [Inject]
        internal CubeSelection Selection { private get; set; }

        [Inject]
        internal ICubeInventory Model { private get; set; }

        [Inject]
        internal ICubeHolder CubeHolder { private get; set; }

        private bool _copyHeld;

        private void Update()
        {
            // Rewired GetButton stays true while the button is held, so only the frame it goes
            // down copies the colour and plays its sound.
            bool isCopyHeld = InputSystem.GetSystemPlayer().GetButton("SELECT KUBE COLOR");
            // For a held press, frame 1 sees true and false and copies; frame 2 sees true and true
            // and does nothing.
            bool isKubeCopied = isCopyHeld && !_copyHeld;
            _copyHeld = isCopyHeld;
            menuFrameHasChanged(isKubeCopied);
        }

        public void HandleCharacterInput(InputCharacterData data)
        {
            // This path keeps no held state, so each call above 0.1 copies again.
            bool isKubeCopied = data.data[13] > 0.1f;
            menuFrameHasChanged(isKubeCopied);
        }

        private void menuFrameHasChanged(bool isKubeCopied)
        {
            // Nothing happens when no cube is highlighted, even if the copy input fired.
            if (isKubeCopied && Selection.GetHighlightedKube() != null)
            {
                this.CubeHolder.currentPaletteId = this.Selection.GetHighlightedKube().usedIndex;

                Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.BUILD_KubeCopy));
            }
        }
    }
}
