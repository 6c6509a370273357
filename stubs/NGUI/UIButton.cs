// Stand-in for the NGUI library's UIButton: click callbacks, whether it takes clicks, and the colors it gives its widget.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    // NGUI's default color for a disabled button.
    static readonly Color DisabledColor = Color.grey;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Stands for the button's collider, which NGUI switches to enable and disable the button.
    bool _colliderEnabled = true;
    bool _initDone;
    Color _defaultColor;

    public Color defaultColor
    {
        get
        {
            Init();
            return _defaultColor;
        }
        set
        {
            Init();
            _defaultColor = value;
            UpdateColor();
        }
    }

    public bool isEnabled
    {
        get { return enabled && _colliderEnabled; }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            Init();
            _colliderEnabled = value;
            UpdateColor();
        }
    }

    // The default color is the one the widget has when the button first needs it.
    void Init()
    {
        if (_initDone)
        {
            return;
        }
        _initDone = true;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            _defaultColor = widget.color;
        }
    }

    void UpdateColor()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = isEnabled ? _defaultColor : DisabledColor;
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
