/*
 * A component with empty Start and Update, so adding it to a GameObject adds no behavior.
 */
using UnityEngine;

public class MarkedObject : MonoBehaviour
{
    #region Functions

    void Start()
    {
    }

    void Update()
    {

    }

    #endregion
}
