using System;
using UnityEngine;

/// <summary>
/// The garage's button that uploads the current robot to the community shop, and the label that
/// tells why an upload cannot start.
/// </summary>
internal sealed class TriggerUploadView : MonoBehaviour
{
    public UIButton uploadButton;
    public UILabel errorLabel;

    public event Action OnTriggerUploadRequestedEvent = delegate { };

    private void Awake()
    {
        EventDelegate.Add(uploadButton.onClick, () =>
        {
            errorLabel.text = string.Empty;
            OnTriggerUploadRequestedEvent();
        });
    }

    public void ShowUploadError(string error)
    {
        errorLabel.text = error;
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
