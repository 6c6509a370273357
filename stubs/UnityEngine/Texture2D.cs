// Stand-in for the Unity engine's Texture and Texture2D: a picture's size, sampling settings and pixels (kept as set, whatever the format).
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB32 = 5,
        RGBA32 = 4
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;

        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        Color32[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            _pixels = new Color32[width * height];
        }

        public TextureFormat format { get; private set; }

        // Row by row from the bottom left, width times height pixels.
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != _pixels.Length)
            {
                throw new System.ArgumentException("SetPixels32 called with " + colors.Length + " pixels, the texture has " + _pixels.Length);
            }
            _pixels = (Color32[])colors.Clone();
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])_pixels.Clone();
        }

        public void SetPixel(int x, int y, Color color)
        {
            _pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return _pixels[y * width + x];
        }

        // Uploads the pixels to the graphics card; nothing is drawn here.
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }
    }
}
