using System;

/// <summary>
/// A text input that tells its listeners when it loses the focus.
/// </summary>
public class UIInputWithFocusEvents : UIInput
{
    public event Action OnInputLoseFocus;

    protected override void OnSelect(bool isSelected)
    {
        base.OnSelect(isSelected);
        if (!isSelected && OnInputLoseFocus != null)
        {
            OnInputLoseFocus();
        }
    }
}
