// Stand-in for the NGUI library's UITexture: a widget showing a texture (the texture itself is not held).
public class UITexture : UIWidget
{
}
