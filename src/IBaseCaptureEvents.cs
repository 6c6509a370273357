using System;

/// <summary>
/// A base's capture.
/// </summary>
internal interface IBaseCaptureEvents
{
    void OnBaseCaptured(Action listener);
}
