using System;

/// <summary>
/// The cursor's mode; free mode is pushed and popped, and each switch is announced.
/// </summary>
public interface ICursorMode
{
    event Action<Mode> OnSwitch;

    Mode currentMode { get; }

    void PushFreeMode();

    void PopFreeMode();
}
