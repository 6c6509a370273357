using UnityEngine;

[AddComponentMenu("Network/Utilities/EdsConsole")]
public sealed class EdsConsoleRender : MonoBehaviour
{
    public int lineHeight = 16;
    public Vector2 position = new Vector2(300f, 0f);
    public Vector2 size = new Vector2(400f, 200f);

    void OnGUI()
    {
        var lines = EdsConsole.GetData();

        for (var i = 0; i < lines.Count; i++)
        {
            // Lines stack down by lineHeight from position. With the defaults, line 3 is drawn at
            // y 48.
            GUI.Label(new Rect(position.x, position.y + lineHeight * i, size.x, size.y), lines[i]);
        }
    }
}
