// Stand-in for the NGUI library's UIProgressBar: a 0..1 value, its foreground widget and change callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float _value = 1f;

    public UIWidget foregroundWidget { get; set; }

    public float value
    {
        get { return _value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped < 0.001f)
            {
                clamped = 0f;
            }
            if (_value == clamped)
            {
                return;
            }
            _value = clamped;
            if (isActiveAndEnabled)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
            ForceUpdate();
        }
    }

    // Redraws the foreground for the value; nothing is drawn here.
    public void ForceUpdate()
    {
    }
}
