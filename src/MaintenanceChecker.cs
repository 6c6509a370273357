using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The check before signing in: asks the servers whether they are in maintenance and, when they
/// are, shows the maintenance dialog. The answer is true when signing in may go on.
/// </summary>
internal static class MaintenanceChecker
{
    public static IEnumerator Check(Action<bool> onChecked)
    {
        bool active = (bool)Server.GameServer.Store["maintenance"]["active"];
        yield return null;
        Utility.Console.Log("Maintenance " + (active ? "on" : "off"));
        if (active)
        {
            foreach (MaintenanceDialog dialog in Resources.FindObjectsOfTypeAll<MaintenanceDialog>())
            {
                dialog.SetBodyText((string)Server.GameServer.Store["maintenance"]["message"]);
                dialog.SetQuitCallback(Application.Quit);
                dialog.gameObject.SetActive(true);
            }
        }
        onChecked(!active);
    }
}
