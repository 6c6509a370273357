// Stand-in for the NGUI library's UIInput: a text field's value shown on its label, its validation, selection and change and submit callbacks.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public static UIInput current;

    static UIInput _selection;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnValidate onValidate;
    public UILabel label;

    string _value = "";

    public string value
    {
        get { return _value; }
        set
        {
            string validated = Validate(value);
            if (_value == validated)
            {
                return;
            }
            _value = validated;
            if (label != null)
            {
                label.text = _value;
            }
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    public bool isSelected
    {
        get { return _selection == this; }
        set
        {
            if (value)
            {
                UICamera.selectedObject = gameObject;
            }
            else if (isSelected)
            {
                UICamera.selectedObject = null;
            }
        }
    }

    protected virtual void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            _selection = this;
        }
        else if (_selection == this)
        {
            _selection = null;
        }
    }

    // Typed text from the host: characters go at the end of the value, a line break submits it.
    void OnInput(string text)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (i > 0)
            {
                Submit();
            }
            value = _value + lines[i];
        }
    }

    void Submit()
    {
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onSubmit);
            current = null;
        }
    }

    string Validate(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return "";
        }
        var validated = new StringBuilder(text.Length);
        foreach (char typed in text)
        {
            char c = onValidate != null ? onValidate(validated.ToString(), validated.Length, typed) : typed;
            if (c != 0)
            {
                validated.Append(c);
            }
        }
        return validated.ToString();
    }
}
