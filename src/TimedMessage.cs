using System;

/// <summary>
/// A chat text paired with the time it was recorded.
/// </summary>
sealed class TimedMessage
{
    public string Text;
    public DateTime Timestamp;
}
