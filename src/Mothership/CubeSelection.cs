using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// The cube under the build mode's crosshair. Its object, an outline, sits on that cube while
    /// there is one: red while the build tool is on, blue with the paint tool.
    /// </summary>
    internal sealed class CubeSelection : MonoBehaviour
    {
        private readonly SelectionHighlighter _highlighter = new SelectionHighlighter();
        private BuffEntity _highlighted;
        private bool _red;

        [Inject]
        internal EditingToolSwitcher ToolSwitcher { private get; set; }

        internal void SetHighlightedKubeValueHolder(RaycastHit hit, BuffEntity cube)
        {
            bool red = ToolSwitcher.GetCurrentTool() == EditingToolSwitcher.EditingTool.Build;
            if (cube == _highlighted && red == _red)
            {
                return;
            }
            _highlighted = cube;
            _red = red;
            gameObject.SetActive(cube != null);
            if (cube != null)
            {
                transform.position = hit.rigidbody.position;
                _highlighter.SetHighlight(red, gameObject);
            }
        }

        internal BuffEntity GetHighlightedKube()
        {
            return _highlighted;
        }
    }
}
