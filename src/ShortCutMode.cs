/// <summary>
/// Which keyboard shortcuts the open screen allows.
/// </summary>
internal enum ShortCutMode
{
    AllShortCuts,
    OnlyGUINoSwitching,
    OnlyEsc,
    AnyKeyClear,
    NoKeyboardInputAllowed
}
