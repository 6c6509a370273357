using System;

/// <summary>
/// The anti-cheat validation with the server failed; Login treats it as fatal.
/// </summary>
public class ValidateEACException : Exception
{
    public static string CODE_ERROR = "ValidateEACException!";

    public ValidateEACException(string message) : base(CODE_ERROR + ": " + message)
    {
    }

    public ValidateEACException(string message, Exception innerException) : base(CODE_ERROR + ": " + message, innerException)
    {
    }
}
