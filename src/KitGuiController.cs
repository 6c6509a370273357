/*
 * Wraps a kit GUI object as a panel by toggling its GameObject active; Hide always reports
 * success, and IsShown reads activeSelf, which ignores whether parent objects are active.
 */
using UnityEngine;
using Mothership;

internal sealed class KitGuiController : IPanel {
    private readonly XsollaUWekKitGUI kitGui;
    public bool IsVisible = true;

    public KitGuiController(XsollaUWekKitGUI gui) {
        kitGui = gui;
    }

    public OpenResult Show() {
        kitGui.gameObject.SetActive(true);
        return OpenResult.BuyReinforcements;
    }

    public bool Hide() {
        kitGui.gameObject.SetActive(false);
        return true;
    }

    public bool IsShown() {
        return kitGui.gameObject.activeSelf;
    }
}
