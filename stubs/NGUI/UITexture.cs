// Stand-in for the NGUI library's UITexture: a widget showing a texture, which it holds.
public class UITexture : UIWidget
{
    public UnityEngine.Texture mainTexture;
}
