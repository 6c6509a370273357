using UnityEngine;

namespace Mothership.Garage.Thumbnail
{
    /// <summary>
    /// Makes a robot's thumbnail for the community shop. Nothing is rendered: the image is a blank
    /// placeholder, filled anew at each render.
    /// </summary>
    internal sealed class ThumbnailCreator : MonoBehaviour
    {
        private const int Size = 32;

        private Texture2D _thumbnail;

        public Texture2D AllocateNewThumbnail()
        {
            _thumbnail = new Texture2D(Size, Size, TextureFormat.RGBA32, false);
            return _thumbnail;
        }

        public void RenderThumbnail(Positioning positioning, bool resetCameraTransformation)
        {
            var pixels = new Color32[Size * Size];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = new Color32(255, 255, 255, 255);
            }
            _thumbnail.SetPixels32(pixels);
            _thumbnail.Apply();
        }

        public enum Positioning
        {
            CopyGameCameraTransformation
        }
    }
}
