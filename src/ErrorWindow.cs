/*
 * Shows one shared generic error dialog. Init builds the dialog object from a factory, and the
 * GenericErrorDialogue component is looked up lazily on the first show. ShowErrorWindow hides a
 * loading screen if one is found, can log the error locally and remotely, and wraps the OK and
 * Cancel callbacks so that each one first closes the dialog and then runs the original.
 * ShowStandardErrorWindow turns a ServiceBehaviour's texts and actions into that data. If Init has
 * not run, or the object lacks the component, the error is logged but no dialog appears.
 */
using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

public static class ErrorWindow
{
    static GenericErrorDialogue errorScreen;

    static UnityEngine.GameObject dialogObj;

    static Dictionary<string, string> missingClientPropertiesToFail = new Dictionary<string, string>();

    public static void Init(Svelto.Factories.IGameObjectFactory resourcesInterface)
    {
        dialogObj = resourcesInterface.Build(GuiConstants.GENERIC_ERROR);
        // Cleared so the next show looks up the component on the newly built object.
        errorScreen = null;
    }
    
    static void LoadErrorWindow()
    {
        if (errorScreen == null && dialogObj != null)
        {
            errorScreen = dialogObj.GetComponent<GenericErrorDialogue>();
        }
    }
    public static void ShowStandardErrorWindow(ServiceBehaviour serviceBehaviour)
    {
        var data = new GenericErrorData(serviceBehaviour.errorTitle, serviceBehaviour.errorBody, serviceBehaviour.mainText, serviceBehaviour.alternativeText, () =>
        {
            // MainBehaviour is read when OK is clicked and skipped if it is null then.
            if (serviceBehaviour.MainBehaviour != null)
            {
                serviceBehaviour.MainBehaviour();
            }
        }, serviceBehaviour.Alternative);

        ShowErrorWindow(data);
    }

    //When there is a catastrophic error, everything should stop
    private static void SetAllLoadingScreensInactive()
    {
        GenericLoadingScreen loadingScreen = UnityEngine.Object.FindObjectOfType<GenericLoadingScreen>();
        // Only the one loading screen that FindObjectOfType returns is deactivated.
        if (loadingScreen != null)
        {
            Utility.Console.LogError("There could already be a loading screen that's caught up in the loop");
            Utility.Console.LogError("This is the name of the game object", loadingScreen.gameObject.name);
            loadingScreen.gameObject.SetActive(false);
        }
    }

    public static void ShowErrorWindow(GenericErrorData errorData, string additionalData = null, bool shouldSendError = true)
    {
        SetAllLoadingScreensInactive();
        if (shouldSendError)
        {
            LoggerUtilities.LogErrorLocallyAndRemotely(errorData.body, additionalData, missingClientPropertiesToFail);
        }

        LoadErrorWindow();
        // Logging has already happened at this point, even when no dialog can be shown.
        if (errorScreen == null)
        {
            return;
        }

        // The original callback is captured before being replaced, so the wrapper can close the
        // dialog first and then call it.
        var OkAction = errorData.onOkClicked;
        errorData.onOkClicked = () =>
        {
            errorScreen.Close();
            if (OkAction != null)
            {
                OkAction();
            }
        };

        var CancelAction = errorData.onCancelClicked;
        errorData.onCancelClicked = () =>
        {
            errorScreen.Close();
            if (CancelAction != null)
            {
                CancelAction();
            }
        };

        errorScreen.Open(errorData);
    }
}
