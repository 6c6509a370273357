// Stand-in for the NGUI library's UICamera: the event system's selected object, told of selection changes by OnSelect.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static GameObject _selectedObject;

    public static GameObject selectedObject
    {
        get { return _selectedObject; }
        set
        {
            if (_selectedObject == value)
            {
                return;
            }
            Notify(_selectedObject, false);
            _selectedObject = value;
            Notify(value, true);
        }
    }

    static void Notify(GameObject go, bool selected)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage("OnSelect", selected);
        }
    }
}
