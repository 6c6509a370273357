// Stand-in for the NGUI library's UIPopupList: a drop-down's items, the selected item and its change callbacks; text typed into it from the host picks the item of that text.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string _value;

    public string value
    {
        get { return _value; }
        set
        {
            if (_value == value)
            {
                return;
            }
            _value = value;
            if (_value != null)
            {
                EventDelegate.Execute(onChange);
            }
        }
    }

    void OnInput(string text)
    {
        value = text;
    }
}
