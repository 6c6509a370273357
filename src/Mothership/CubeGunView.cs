/*
 * Shows how many cubes are left. Start hands this view to the injected presenter, and
 * SetNumCubesLeft writes the count to the label.
 */
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    public class CubeGunView : MonoBehaviour
    {
        public UILabel cubeCountLabel;

        [Inject]
        internal CubeGunPresenter Presenter { private get; set; }

        [Inject]
        internal CubeGunData Data { private get; set; }

        private void Start()
        {
            Presenter.Register(this);
        }

        public void SetNumCubesLeft(uint cubesLeft)
        {
            // The count is plain, with no thousands grouping.
            cubeCountLabel.text = cubesLeft.ToString();
        }
    }
}
