/// <summary>
/// The server's start-up check of the anti-cheat client failed.
/// </summary>
public class ValidateEACStartupCheckException : ValidateEACException
{
    public ValidateEACStartupCheckException(string message) : base(message)
    {
    }
}
