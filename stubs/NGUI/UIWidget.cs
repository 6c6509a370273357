// Stand-in for the NGUI library's UIWidget: a drawn rectangle's color, alpha and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    const int MinSize = 2;

    Color _color = Color.white;
    int _width = 100;
    int _height = 100;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    public int width
    {
        get { return _width; }
        set { SetDimensions(Mathf.Max(value, MinSize), _height); }
    }

    public int height
    {
        get { return _height; }
        set { SetDimensions(_width, Mathf.Max(value, MinSize)); }
    }

    // Corners (left, bottom, right, top) relative to the centre pivot.
    public Vector4 drawingDimensions
    {
        get
        {
            float x0 = -0.5f * _width;
            float y0 = -0.5f * _height;
            return new Vector4(x0, y0, x0 + _width, y0 + _height);
        }
    }

    public void SetDimensions(int w, int h)
    {
        _width = w;
        _height = h;
    }
}
