using UnityEngine;

/// <summary>
/// The error dialogue: shows a GenericErrorData and runs its actions when its buttons are clicked.
/// The scene wires OnOkClicked and OnCancelClicked to the buttons.
/// </summary>
public sealed class GenericErrorDialogue : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel bodyLabel;
    public UILabel okLabel;
    public GameObject cancelButton;
    public UILabel cancelLabel;

    private GenericErrorData _data;

    public bool isOpen
    {
        get { return gameObject.activeSelf; }
    }

    public void Open(GenericErrorData data)
    {
        _data = data;
        titleLabel.text = data.title;
        bodyLabel.text = data.body;
        okLabel.text = data.okText;
        cancelButton.SetActive(data.cancelText != null);
        cancelLabel.text = data.cancelText;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnOkClicked()
    {
        if (_data.onOkClicked != null)
        {
            _data.onOkClicked();
        }
    }

    public void OnCancelClicked()
    {
        if (_data.onCancelClicked != null)
        {
            _data.onCancelClicked();
        }
    }
}
