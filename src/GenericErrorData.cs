using System;

/// <summary>
/// What the error dialogue shows: title, body, the button texts and what each button does.
/// </summary>
public sealed class GenericErrorData
{
    public string title;
    public string body;
    public string okText;
    public string cancelText;
    public Action onOkClicked;
    public Action onCancelClicked;

    public GenericErrorData(string title, string body, string okText, Action onOkClicked)
        : this(title, body, okText, null, onOkClicked, null)
    {
    }

    public GenericErrorData(string title, string body, string okText, string cancelText, Action onOkClicked, Action onCancelClicked)
    {
        this.title = title;
        this.body = body;
        this.okText = okText;
        this.cancelText = cancelText;
        this.onOkClicked = onOkClicked;
        this.onCancelClicked = onCancelClicked;
    }
}
