using System;
using UnityEngine;

/// <summary>
/// Keeps the cursor free while any free mode is pushed and locked otherwise, and announces each
/// switch.
/// </summary>
internal sealed class CursorModeService : ICursorMode
{
    private int _freeModes;

    public event Action<Mode> OnSwitch = delegate { };

    public Mode currentMode
    {
        get { return _freeModes > 0 ? Mode.Free : Mode.Lock; }
    }

    public void PushFreeMode()
    {
        _freeModes++;
        Apply();
    }

    public void PopFreeMode()
    {
        _freeModes--;
        Apply();
    }

    private void Apply()
    {
        Cursor.lockState = currentMode == Mode.Free ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = currentMode == Mode.Free;
        OnSwitch(currentMode);
    }
}
