// Stand-in for the NGUI library's UILabel: a widget showing a text.
using System;
using UnityEngine;

public class UILabel : UIWidget
{
    // NGUI's default font size; no font is loaded, so a glyph is taken as half as wide as a line is high.
    const int FontSize = 16;

    string _text = "";

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public Vector2 printedSize
    {
        get
        {
            if (_text.Length == 0)
            {
                return Vector2.zero;
            }
            string[] lines = _text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            return new Vector2(longest * FontSize * 0.5f, lines.Length * FontSize);
        }
    }
}
