using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The check before signing in: asks the sign-in service whether the servers are in maintenance
/// and, when they are, shows the maintenance dialog. The answer is true when signing in may go on.
/// </summary>
internal static class MaintenanceChecker
{
    public static IEnumerator Check(Action<bool> onChecked)
    {
        bool answered = false;
        bool active = false;
        string message = null;
        RoboAuthService.GetMaintenance((on, text) =>
        {
            answered = true;
            active = on;
            message = text;
        });
        while (!answered)
        {
            yield return null;
        }
        Utility.Console.Log("Maintenance " + (active ? "on" : "off"));
        if (active)
        {
            foreach (MaintenanceDialog dialog in Resources.FindObjectsOfTypeAll<MaintenanceDialog>())
            {
                dialog.SetBodyText(message);
                dialog.SetQuitCallback(Application.Quit);
                dialog.gameObject.SetActive(true);
            }
        }
        onChecked(!active);
    }
}
