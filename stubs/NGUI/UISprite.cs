// Stand-in for the NGUI library's UISprite: a widget showing an atlas sprite, with the sprite's border.
using UnityEngine;

public class UISprite : UIWidget
{
    // Left, bottom, right and top border of the sliced sprite, as its atlas entry gives them.
    public Vector4 border { get; set; }
}
