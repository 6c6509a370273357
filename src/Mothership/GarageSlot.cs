using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// One bay in the garage's row: the robot's name, cube count and rating, a mark on the current
    /// one and its thumbnail once ready. A click selects the bay.
    /// </summary>
    public sealed class GarageSlot : MonoBehaviour
    {
        public UILabel nameLabel;
        public UILabel cubesLabel;
        public UILabel ratingLabel;
        public GameObject currentMark;
        public UITexture thumbnail;

        private uint _garageSlot;

        public Texture2D thumbnailTexture { get; private set; }

        internal void SetData(GarageSlotDependency dependency, string rating, bool isCurrent)
        {
            _garageSlot = dependency.garageSlot;
            nameLabel.text = dependency.name;
            cubesLabel.text = dependency.numberCubes.ToString();
            ratingLabel.text = rating;
            currentMark.SetActive(isCurrent);
            thumbnailTexture = null;
            thumbnail.gameObject.SetActive(false);
        }

        public void ShowThumbnail(Texture2D texture)
        {
            thumbnailTexture = texture;
            thumbnail.gameObject.SetActive(true);
        }

        private void OnClick()
        {
            new BubbleSignal<IChainListener>(transform).TargetedDispatch(_garageSlot);
        }
    }
}
