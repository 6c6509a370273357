/*
 * Close deactivates the assigned parent object, hiding it and its children.
 */
using UnityEngine;

public class CloseWindowOnClick : MonoBehaviour
{
    public GameObject parent;

    public void Close()
    {
        parent.SetActive(false);
    }
}
