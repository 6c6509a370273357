// Stand-in for the NGUI library's UIPanel: the container that groups widgets; turned on and off as a whole.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
