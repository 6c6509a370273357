// Stand-in for the Xsolla payment kit's GUI component: the panel's object; no payment page is opened.
using UnityEngine;

public class XsollaUWekKitGUI : MonoBehaviour
{
}
