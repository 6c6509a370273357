/*
 * Shows a maintenance message and quits through a supplied callback when a QuitGame button signal
 * arrives.
 */
using Svelto.SignalChain;
using System;
using UnityEngine;
using Utility;

public sealed class MaintenanceDialog : MonoBehaviour, IChainListener
{
    #region Attributes

    public UILabel bodyText;
    private Action maintenanceDialogAction;
    #endregion

    #region Functions

    /// <summary>
    /// Logs an exception instead of throwing when bodyText is unassigned, then unlocks and shows
    /// the cursor so the dialog can be clicked.
    /// </summary>
    private void Awake()
    {
        if (bodyText == null)
            Utility.Console.LogException(new Exception("Could've not get UILabel"));

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    internal void SetBodyText(string message)
    {
        bodyText.text = message;
    }

    /// <summary>
    /// Signal chain payloads arrive here; only a ButtonType of QuitGame has an effect, and any
    /// other payload is ignored.
    /// </summary>
    public void Listen(object payload)
    {
        onClick(payload);
    }

    private void onClick(object payload)
    {
        if (payload is ButtonType)
        {
            ButtonType buttonType = (ButtonType)payload;

            if (buttonType == ButtonType.QuitGame)
            {
                // The callback must have been set through SetQuitCallback before a QuitGame
                // payload arrives.
                maintenanceDialogAction();
            }
        }
    }

    internal void SetQuitCallback(Action quitAction)
    {
        maintenanceDialogAction = quitAction;
    }

    #endregion
}
