// Stand-in for the NGUI library's UIToggle: a checkbox's state, flipped by a click, with its change callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            if (_value == value)
            {
                return;
            }
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}
