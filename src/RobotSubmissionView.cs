using System;
using UnityEngine;

/// <summary>
/// The upload dialog: the robot's name and thumbnail, the name and description to give it in the shop,
/// what it will sell for and what the upload costs. Upload is offered only if the wallet can pay
/// for it. Turning the thumbnail's camera (the axis Mouse X) tells while it turns and when it
/// stops.
/// </summary>
internal sealed class RobotSubmissionView : MonoBehaviour
{
    public UILabel robotLabel;
    public UITexture thumbnail;
    public UIInput nameInput;
    public UIInput descriptionInput;
    public UILabel valueLabel;
    public UILabel costLabel;
    public UILabel premiumLabel;
    public UIButton uploadButton;
    public UIButton cancelButton;

    private bool _turning;

    public event Action<string, string> OnUploadConfirmedEvent = delegate { };
    public event Action CameraTransformationUpdated = delegate { };
    public event Action CameraTransformationUpdateStopped = delegate { };

    private void Awake()
    {
        EventDelegate.Add(uploadButton.onClick, () =>
        {
            gameObject.SetActive(false);
            OnUploadConfirmedEvent(nameInput.value, descriptionInput.value);
        });
        EventDelegate.Add(cancelButton.onClick, () => gameObject.SetActive(false));
    }

    private void Update()
    {
        bool turning = Input.GetAxis("Mouse X") != 0f;
        if (turning)
        {
            CameraTransformationUpdated();
        }
        else if (_turning)
        {
            CameraTransformationUpdateStopped();
        }
        _turning = turning;
    }

    public void Show(string robotName, Texture2D texture, uint hardValue, uint softValue, uint uploadCost, bool canAfford, bool hasPremiumCubes, bool isPremium)
    {
        robotLabel.text = robotName;
        nameInput.value = string.Empty;
        descriptionInput.value = string.Empty;
        thumbnail.mainTexture = texture;
        valueLabel.text = softValue + " RP, " + hardValue + " GC";
        costLabel.text = uploadCost + " RP";
        premiumLabel.text = hasPremiumCubes || isPremium ? "Premium" : string.Empty;
        uploadButton.isEnabled = canAfford;
        gameObject.SetActive(true);
    }

    public void UpdateThumbnail(Texture2D texture)
    {
        thumbnail.mainTexture = texture;
    }
}
