using System;

/// <summary>
/// The intro before a round; its close subscribers are called when it closes.
/// </summary>
internal interface IActionCallbacks
{
    void SubscribeOnClose(Action callback);
}
